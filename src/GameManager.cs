/*
 * Empty component: declares no fields or methods, so adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
}

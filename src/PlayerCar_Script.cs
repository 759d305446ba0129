using System;
using UnityEngine;

/// <summary>
/// The player's car: whether the race is running.
/// </summary>
[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    [NonSerialized]
    public static bool Race;
}

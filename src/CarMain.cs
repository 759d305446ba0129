using System;
using UnityEngine;

/// <summary>
/// The player's car: the race's coin count and speed, which the HUD shows, and the stored coin total.
/// </summary>
[Serializable]
public class CarMain : MonoBehaviour
{
    [NonSerialized]
    public static int coins;

    [NonSerialized]
    public static float SpeedMS;

    /// <summary>
    /// Adds the race's coins to the stored total under "Coins".
    /// </summary>
    public static void CoinsToDatabase()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + CarMain.coins);
    }

    public static void resetGameData()
    {
        CarMain.coins = 0;
        CarMain.SpeedMS = 0;
    }
}

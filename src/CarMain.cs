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
    /// The car body's speed in metres per second, which the HUD's gauge shows.
    /// </summary>
    public virtual void Update()
    {
        CarMain.SpeedMS = this.rigidbody.velocity.magnitude;
    }

    /// <summary>
    /// Reaching the finish wins the race and freezes the scene; the level-complete panel's buttons set
    /// the scale back.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "Finish")
        {
            GameGUI.gameWin = true;
            Time.timeScale = 0;
        }
    }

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

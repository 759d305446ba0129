using System;
using UnityEngine;

/// <summary>
/// The race's shared state: the name of the player's car object, and the one instance that counts the
/// coins and the score.
/// </summary>
[Serializable]
public class GameControl
{
    [NonSerialized]
    public static string PlayerCar = "PlayerCar";

    [NonSerialized]
    private static GameControl Instance;

    public int score;

    public static GameControl GetInstance()
    {
        if (GameControl.Instance == null)
        {
            GameControl.Instance = new GameControl();
        }
        return GameControl.Instance;
    }

    /// <summary>
    /// One more coin for this race, kept in CarMain.coins, which the HUD shows.
    /// </summary>
    public virtual void AddCoins()
    {
        CarMain.coins++;
    }

    public virtual void AddScore(int points)
    {
        this.score += points;
    }
}

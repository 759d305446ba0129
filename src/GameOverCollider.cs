/*
 * Ends the game when this trigger stays on a Terrain-tagged collider longer than gameOverTime.
 * OnTriggerEnter starts the count, Update adds frame time while it runs, and OnTriggerExit stops
 * and zeroes it; past the limit it sets GameGUI.gameOver and freezes time.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverCollider : MonoBehaviour
{
    public float daltaTime;

    public float gameOverTime;

    public bool triggeron;

    public GameOverCollider()
    {
        // Default of 5 s; a value set in the Inspector replaces it.
        this.gameOverTime = 5;
    }

    public virtual void Update()
    {
        if (this.triggeron)
        {
            this.daltaTime += Time.deltaTime;
            MonoBehaviour.print("Delta Time = " + this.daltaTime);
            // The limit is counted in scaled seconds.
            if (this.daltaTime > this.gameOverTime)
            {
                GameGUI.gameOver = true;
                Time.timeScale = 0;
                this.triggeron = false;
            }
        }
        else
        {
            // Zeroed on every frame without contact, so separate touches never add up.
            this.daltaTime = 0;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "Terrain")
        {
            this.triggeron = true;
        }
    }

    public virtual void OnTriggerExit(Collider terrainExit)
    {
        if (terrainExit.collider.tag == "Terrain")
        {
            this.triggeron = false;
            MonoBehaviour.print("tregir exite");
            this.daltaTime = 0;
            MonoBehaviour.print("Delta Time = " + this.daltaTime);
        }
    }
}

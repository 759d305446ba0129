using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coin pickup by proximity: the car counts as touching when it is within gap units of the coin on
/// both x and z, a 10-by-10 square. Height is ignored.
/// </summary>
[Serializable]
public class CoinCollisionDetection : MonoBehaviour
{
    public float distance;

    public float angle;

    private Transform target;

    private int gap;

    [NonSerialized]
    public static bool anim;

    [NonSerialized]
    public static bool Collected;

    [NonSerialized]
    private static GameObject Pyramid;

    public CoinCollisionDetection()
    {
        this.gap = 5;
        this.distance = 2f;
        this.angle = 45f;
    }

    public virtual void Start()
    {
        this.target = GameObject.Find(GameControl.PlayerCar).transform;
        CoinCollisionDetection.Pyramid = GameObject.Find("Pyramid");
    }

    public static void Reset()
    {
        CoinCollisionDetection.anim = false;
        CoinCollisionDetection.Collected = false;
    }

    public virtual void Update()
    {
        if (!(this.target.position.x > this.transform.position.x + this.gap))
        {
            if (!(this.target.position.x < this.transform.position.x - this.gap))
            {
                if (!(this.target.position.z > this.transform.position.z + this.gap))
                {
                    if (!(this.target.position.z < this.transform.position.z - this.gap))
                    {
                        // Collected is static and shared by every coin. After one pickup, no coin
                        // adds again until that coin is hidden and DestroyObject calls Reset.
                        if (!CoinCollisionDetection.Collected)
                        {
                            CoinCollisionDetection.Collected = true;
                            // Each pickup gives one AddCoins call and 50 score.
                            GameControl.GetInstance().AddCoins();
                            GameControl.GetInstance().AddScore(50);
                            if (!CoinCollisionDetection.anim)
                            {
                                CoinCollisionDetection.anim = true;
                            }
                            this.StartCoroutine(this.DestroyObject());
                            return;
                        }
                    }
                }
            }
        }
    }

    public virtual void OnEnable()
    {
        // Enabling any coin clears the shared flag for all of them.
        CoinCollisionDetection.Collected = false;
    }

    /// <summary>
    /// Started by a pickup: waits half a second of scaled time, hides the coin, then clears the shared
    /// flags so that the next coin counts.
    /// </summary>
    public virtual IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
        CoinCollisionDetection.Reset();
    }
}

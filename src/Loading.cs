/*
 * Shows a full-screen background and a progress bar, then loads scene index 1. The bar follows
 * time since this scene loaded, not any load progress.
 */
using System;
using UnityEngine;

[Serializable]
public class Loading : MonoBehaviour
{
    public Texture2D LoadingBG;
    private Texture2D progressBarEmpty;
    private Texture2D progressBarFull;
    private float progress;
    private Vector2 pos;
    private Vector2 size;
    private bool loadRequested;

    public virtual void Awake()
    {
        Time.timeScale = 1;
        // Fixed from the screen size when the component wakes. The bar is centred: 0.3 + 0.4/2 =
        // 0.5 of the width.
        pos = new Vector2(Screen.width * 0.3f, Screen.height * 0.8f);
        size = new Vector2(Screen.width * 0.4f, Screen.height * 0.05f);
    }

    public virtual void Start()
    {
        // Audio plays only if the stored string is exactly True; otherwise, a missing key
        // included, all audio is paused.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
        LoadingBG = Resources.Load("loadingBG") as Texture2D;
        progressBarEmpty = Resources.Load("Health-bar-e") as Texture2D;
        progressBarFull = Resources.Load("Health-bar") as Texture2D;
    }

    public virtual void Update()
    {
        // Counts from this scene's load, so the bar fills after about 3.33 s on every visit.
        progress = Time.timeSinceLevelLoad * 0.3f;
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadingBG);
        GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), progressBarEmpty);
        // At 2 s progress is 0.6, so the full texture covers 60% of the bar; Clamp01 keeps it
        // within the bar.
        GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * Mathf.Clamp01(progress), size.y), progressBarFull);
        // OnGUI keeps running until the new scene replaces this one, so loadRequested stops
        // LoadLevel being called again.
        if (progress > 1 && !loadRequested)
        {
            Application.LoadLevel(1);
            loadRequested = true;
        }
    }
}

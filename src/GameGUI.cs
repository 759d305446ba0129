/*
 * Draws the race HUD with the immediate-mode GUI and runs the level's countdown, pause and
 * end-of-level panels. Awake and Start choose the time limit by scene build index and load
 * textures and sounds from Resources into fields and GUIStyles. Update handles pause by Escape and
 * stamps lastUpdateTime; OnGUI then uses it on each pass to work out the remaining time, draw the
 * timer, coins, speed dial and boost icon, and end the race at zero. Pausing and ending set
 * Time.timeScale to 0, and every panel button sets it back to 1 before loading a scene.
 */
using System;
using UnityEngine;

[Serializable]
public class GameGUI : MonoBehaviour
{
    private Texture2D SpeedMeterNeedle;
    private Texture2D TempuratureMeterNeedle;
    private Texture2D SpeedOMeter;
    private Texture2D TempuratureMeter;
    private AudioClip StartTune;
    private Texture2D three;
    private Texture2D two;
    private Texture2D one;
    private Texture2D go;
    private Texture2D BoostNormal;
    private Texture2D BoostHover;

    /// <summary>
    /// Public and static, so it can be swapped from outside this component; OnGUI draws whichever
    /// texture it holds at BoostPosVoctor, and Start sets it to the normal icon on each scene load.
    /// </summary>
    [NonSerialized]
    public static Texture2D BoostTexture;

    public Vector2 BoostPosVoctor;

    [NonSerialized]
    public static Rect BoostPos;

    [NonSerialized]
    public static GUITexture brakePadel;

    [NonSerialized]
    public static GameObject BoostParticles;

    [NonSerialized]
    public static GameObject BrakeParticles;

    private AudioClip clicksound;
    private bool isPause;

    /// <summary>
    /// Static, so it outlives a scene reload; while it is set, OnGUI keeps isPause false and the
    /// timer display frozen, and the game-over buttons clear it before loading a scene.
    /// </summary>
    [NonSerialized]
    public static bool gameOver;

    [NonSerialized]
    public static bool gameWin;
    /// <summary>
    /// Stays 0 until the time runs out or a restart is pressed; once nonzero, OnGUI stops counting
    /// from startTime and takes guiTime from lastUpdateTime instead.
    /// </summary>
    private int gameOverCounter;
    /// <summary>
    /// Time limit in seconds: 300 by default from Awake, replaced in Start for scene indices 3 to
    /// 6.
    /// </summary>
    private float countDownSeconds;
    private float displayMinutes;
    private float displaySeconds;
    private float guiTime;
    private float startTime;
    private float restSeconds;
    private float roundedRestSeconds;
    private float roundedRestSecond;
    /// <summary>
    /// Scaled seconds since the last tick sound, summed in Update; the alarm plays only once this
    /// passes 1 and then zeroes it, so it ticks about once a second and stops while time is frozen.
    /// </summary>
    private double time;
    /// <summary>
    /// Set to Time.time at the end of every Update, so Time.time minus this value is zero in the
    /// OnGUI passes of that frame; OnGUI relies on that to hold guiTime at zero while the race is
    /// not running.
    /// </summary>
    private float lastUpdateTime;
    private float PauseStrt;
    private float PauseTotal;
    private AudioClip TimeAlart;
    private int LevelIndex;
    public GUIStyle PauseStyle;
    public GUIStyle PauseBGStyle;
    public GUIStyle GameOverBGStyle;
    public GUIStyle ResumeStyle;
    public GUIStyle RestartStyle;
    public GUIStyle MenuStyle;
    public GUIStyle LevelComplete;
    public GUIStyle NextLevel;
    public GUIStyle TimeStyle;
    private AudioClip EngineStart;
    private AudioClip cardemagesound;

    [NonSerialized]
    public static float CarTempurature;
    private float timmer;
    private float timmerdelay = 0.2f;

    /// <summary>
    /// While true, OnGUI draws the temperature icon near the right edge; Start clears it on each
    /// scene load because static fields keep their values across loads.
    /// </summary>
    [NonSerialized]
    public static bool tempIcon;

    /// <summary>
    /// Static counter that Start resets to 0 on every scene load.
    /// </summary>
    [NonSerialized]
    public static int demageCount;
    private Texture2D TempTexture;
    private AudioClip aacerelationSound;
    private bool soundEngine = true;
    public GUIStyle BigTextStyle;

    /// <summary>
    /// Restores normal time first, since Time.timeScale is global and a scene can be entered with
    /// it still at 0.
    /// </summary>
    public virtual void Awake()
    {
        Time.timeScale = 1;
        startTime = Time.time;
        countDownSeconds = 300;
        // Sound is on only when the stored string is exactly True; any other value, or a missing
        // key read as an empty string, pauses all audio through AudioListener.pause, the
        // engine-start clip below included.
        if (PlayerPrefs.GetString("SoundEffect") == "True")
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
        EngineStart = Resources.Load("EngineStart_update") as AudioClip;
        audio.PlayOneShot(EngineStart);
        cardemagesound = Resources.Load("Crash") as AudioClip;
        CarTempurature = 0;
    }

    public virtual void Start()
    {
        AdsManager.ShowBanner();
        // Font sizes scale with the shorter screen side: on 1280 by 720, 720 / 26 = 27 after
        // integer division.
        BigTextStyle.fontSize = GetFontSize(26);
        BigTextStyle.font = Resources.Load("arial") as Font;
        BigTextStyle.normal.textColor = Color.red;
        BigTextStyle.fontStyle = FontStyle.BoldAndItalic;
        BigTextStyle.alignment = TextAnchor.MiddleCenter;
        TimeStyle.fontSize = GetFontSize(26);
        TimeStyle.font = Resources.Load("arial") as Font;
        TimeStyle.fontStyle = FontStyle.BoldAndItalic;
        TimeStyle.alignment = TextAnchor.MiddleCenter;
        LevelIndex = Application.loadedLevel;
        // Scene index 3 gets 220 s, 4 gets 270 s, 5 gets 530 s and 6 gets 340 s; any other scene
        // keeps the 300 s set in Awake.
        if (LevelIndex == 3)
        {
            countDownSeconds = 220;
        }
        else if (LevelIndex == 4)
        {
            countDownSeconds = 270;
        }
        else if (LevelIndex == 5)
        {
            countDownSeconds = 530;
        }
        else if (LevelIndex == 6)
        {
            countDownSeconds = 340;
        }
        else if (LevelIndex == 6)
        {
            countDownSeconds = 360;
        }
        // Set here as well as in Awake; this later value is the one OnGUI measures the race from.
        startTime = Time.time;
        // These statics survive scene loads, so each level starts them again from off and zero.
        tempIcon = false;
        demageCount = 0;
        aacerelationSound = Resources.Load("EngineIdle") as AudioClip;
        clicksound = Resources.Load("EngineIdle") as AudioClip;
        TempTexture = Resources.Load("temp") as Texture2D;
        SpeedMeterNeedle = Resources.Load("SpeedNeddle") as Texture2D;
        TempuratureMeterNeedle = Resources.Load("TempuratureNeddle") as Texture2D;
        SpeedOMeter = Resources.Load("SpeedMeter") as Texture2D;
        TempuratureMeter = Resources.Load("TempuratureMeter") as Texture2D;
        BoostNormal = Resources.Load("boost_n") as Texture2D;
        BoostHover = Resources.Load("boost_h") as Texture2D;
        BoostTexture = BoostNormal;
        // A square of 18% of screen height placed from the width, so it stays square on any aspect
        // ratio; OnGUI draws the boost icon from BoostPosVoctor, not from this rectangle.
        BoostPos = new Rect(Screen.width * 0.786f, Screen.height * 0.12f, Screen.height * 0.180f, Screen.height * 0.180f);
        BoostPosVoctor = new Vector2(Screen.width * 0.062f, Screen.height * 0.423f);
        TimeAlart = Resources.Load("TickTock") as AudioClip;
        PauseStyle.normal.background = Resources.Load("pause-n") as Texture2D;
        PauseStyle.hover.background = Resources.Load("Pause-h") as Texture2D;
        PauseBGStyle.normal.background = Resources.Load("Paused") as Texture2D;
        GameOverBGStyle.normal.background = Resources.Load("Game_Over") as Texture2D;
        ResumeStyle.normal.background = Resources.Load("Resume_N") as Texture2D;
        ResumeStyle.hover.background = Resources.Load("Resume_H") as Texture2D;
        RestartStyle.normal.background = Resources.Load("Restart_N") as Texture2D;
        RestartStyle.hover.background = Resources.Load("Restart_H") as Texture2D;
        MenuStyle.normal.background = Resources.Load("Home_N") as Texture2D;
        MenuStyle.hover.background = Resources.Load("Home_H") as Texture2D;
        LevelComplete.normal.background = Resources.Load("Level-Complete") as Texture2D;
        NextLevel.normal.background = Resources.Load("Next_N") as Texture2D;
        NextLevel.hover.background = Resources.Load("Next_H") as Texture2D;
        TimeStyle.normal.background = Resources.Load("Pause") as Texture2D;
    }

    /// <summary>
    /// Escape, which is also the Android back key, pauses like the pause button, with the ad,
    /// paused audio, frozen time and PauseStrt, but leaves PlayerCar_Script.Race as it is.
    /// </summary>
    public virtual void Update()
    {
        // Uses scaled delta time, so this stops growing while Time.timeScale is 0.
        time += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdsManager.ShowAdmobInterstitial();
            AudioListener.pause = true;
            isPause = true;
            Time.timeScale = 0;
            PauseStrt = Time.time;
        }
        lastUpdateTime = Time.time;
    }

    public virtual void OnGUI()
    {
        if (tempIcon)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.880f, Screen.height * 0.450f, Screen.width * 0.080f, Screen.height * 0.100f), TempTexture);
        }

        // The race starts between 4 and 5 seconds after load; this check holds on every OnGUI call
        // during that second, so soundEngine lets the acceleration sound play only once.
        if (Time.timeSinceLevelLoad > 4 && Time.timeSinceLevelLoad < 5)
        {
            PlayerCar_Script.Race = true;
            if (soundEngine)
            {
                audio.clip = aacerelationSound;
                audio.PlayOneShot(aacerelationSound);
                soundEngine = false;
            }
        }
        // Before the race starts Race is false, so guiTime is zero and the timer shows the whole
        // limit, 05:00 for 300 s; once racing, the count runs from startTime less 3 s, so at the
        // start about 4 s after load only one second is already gone.
        if (PlayerCar_Script.Race && gameOverCounter == 0)
        {
            guiTime = Time.time - startTime - 3;
        }
        else
        {
            guiTime = Time.time - lastUpdateTime;
        }
        // PauseTotal adds back the Time.time gaps between pause and resume. Example: limit 300, 64 s
        // after start, no pauses: 300 - (64 - 3) = 239 s, shown as 03:59.
        restSeconds = countDownSeconds - guiTime + PauseTotal;
        // Rounded up, so 0.2 s left shows 00:01; the value reaches 0 once restSeconds falls to 0
        // or just below it.
        roundedRestSeconds = Mathf.CeilToInt(restSeconds);
        // The display fields change only while the clock runs, so the timer stays frozen on the
        // pause and game-over panels.
        if (roundedRestSeconds > 0 && !isPause && !gameOver)
        {
            // Example: 239 gives 239 % 60 = 59 seconds and 239 / 60 = 3 minutes.
            displaySeconds = roundedRestSeconds % 60;
            displayMinutes = (int)(roundedRestSeconds / 60);
        }

        if (roundedRestSeconds >= 1 && roundedRestSeconds <= 5 && time > 1 && !isPause)
        {
            audio.PlayOneShot(TimeAlart);
            time = 0;
        }
        else if (roundedRestSeconds == 0 && !isPause)
        {
            gameOver = true;
            PlayerCar_Script.Race = false;
            AdsManager.ShowHeyzapInterstitial();
            gameOverCounter++;
            displaySeconds = 0;
            displayMinutes = 0;
            Time.timeScale = 0;
        }
        // Minutes and seconds print with two digits each, so 3 and 59 show as 03:59.
        GUI.Label(new Rect(Screen.width * 0.830f, Screen.height * 0.19f, Screen.height * 0.25f, Screen.height * 0.083f), string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds), TimeStyle);
        GUI.Label(new Rect(Screen.width * 0.040f, Screen.height * 0.050f, Screen.height * 0.25f, Screen.height * 0.1f), string.Empty + CarMain.coins, TimeStyle);
        // The group is a square 30% of screen height across; rectangles drawn inside it are
        // relative to its top-left corner.
        Rect gaugeRect = new Rect(0.02f * Screen.width, 0.35f * Screen.height, 0.3f * Screen.height, 0.3f * Screen.height);
        GUI.BeginGroup(gaugeRect);
        float width = gaugeRect.width;
        float height = gaugeRect.height;
        Rect dialRect = new Rect(0, 0, height, height);
        GUI.DrawTexture(dialRect, SpeedOMeter);
        // The needle is centred across the dial, 6% of it wide and 45% tall, spanning 0.07 to 0.52
        // of the height, so its foot sits just past the dial centre it turns about.
        Rect needleRect = new Rect(0.5f * width - 0.06f * height * 0.5f, 0.5f * height - 0.43f * height, 0.06f * height, 0.45f * height);
        Vector2 pivot = new Vector2(0.5f * height, 0.5f * height);
        // Angle in degrees is SpeedMS * 4 - 140: 0 gives -140, 35 gives 0 (straight up) and 70
        // gives 140; the rotation goes into GUI.matrix and affects everything drawn after it.
        GUIUtility.RotateAroundPivot(CarMain.SpeedMS * 4 - 140, pivot);
        Matrix4x4 matrix = GUI.matrix;
        GUI.DrawTexture(needleRect, SpeedMeterNeedle);
        GUI.matrix = matrix;
        GUI.EndGroup();
        // Clears the needle rotation; without it the boost icon, labels and buttons below would be
        // drawn rotated.
        GUI.matrix = Matrix4x4.identity;
        GUI.DrawTexture(new Rect(BoostPosVoctor.x, BoostPosVoctor.y, Screen.height * 0.15f, Screen.height * 0.15f), BoostTexture);
        // Shows SpeedMS times 3.3 rounded to a whole number above the unit, so 20 shows as 66.
        GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0f, Screen.height * 0f), string.Format("{0:0.}\n kmh", CarMain.SpeedMS * 3.3f), BigTextStyle);
        // Pauses: Time.timeScale 0, all audio paused, Race false, and PauseStrt taken so that
        // Resume can add the paused span to PauseTotal.
        if (GUI.Button(new Rect(Screen.width * 0.880f, Screen.height * 0.010f, Screen.width * 0.090f, Screen.width * 0.090f), string.Empty, PauseStyle))
        {
            AdsManager.ShowAdmobInterstitial();
            audio.PlayOneShot(clicksound);
            AudioListener.pause = true;
            Time.timeScale = 0;
            isPause = true;
            print("ads");
            PauseStrt = Time.time;
            PlayerCar_Script.Race = false;
        }
        if (isPause)
        {
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), string.Empty, PauseBGStyle);
            if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.4f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, ResumeStyle))
            {
                AudioListener.pause = false;
                audio.PlayOneShot(clicksound);
                isPause = false;
                Time.timeScale = 1;
                PlayerCar_Script.Race = true;
                PauseTotal += Time.time - PauseStrt;
            }

            // Time.timeScale is global and survives the load, so it goes back to 1 before the
            // current scene reloads.
            if (GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.54f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, RestartStyle))
            {
                AudioListener.pause = false;
                audio.PlayOneShot(clicksound);
                isPause = false;
                Time.timeScale = 1;
                gameOverCounter++;
                Application.LoadLevel(Application.loadedLevel);
            }

            // CarMain.CoinsToDatabase runs before CarMain.resetGameData, the same order on every
            // menu button in this method.
            if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.680f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, MenuStyle))
            {
                CarMain.CoinsToDatabase();
                CarMain.resetGameData();
                AudioListener.pause = false;
                audio.PlayOneShot(clicksound);
                isPause = false;
                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");
            }
        }
        if (gameOver)
        {
            // Cleared so that from the next pass only the game-over panel shows, not the pause
            // panel as well.
            isPause = false;
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), string.Empty, GameOverBGStyle);
            if (GUI.Button(new Rect(Screen.width * 0.2875f, Screen.height * 0.47f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, RestartStyle))
            {
                audio.PlayOneShot(clicksound);
                // gameOver is static, so it is cleared before the reload or the new scene would
                // show this panel again.
                gameOver = false;
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevel);
            }

            if (GUI.Button(new Rect(Screen.width * 0.3675f, Screen.height * 0.610f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, MenuStyle))
            {
                CarMain.CoinsToDatabase();
                CarMain.resetGameData();
                audio.PlayOneShot(clicksound);
                gameOver = false;
                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");
            }
        }
        if (gameWin)
        {
            isPause = false;
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), string.Empty, LevelComplete);

            if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.4f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, NextLevel))
            {
                audio.PlayOneShot(clicksound);
                print(PlayerPrefs.GetInt("HighestLevelAchieved"));
                // Raises the stored highest level by one, up to 5, only when the level just won
                // (scene index less one) is that highest level; other values are left as they are.
                if (PlayerPrefs.GetInt("HighestLevelAchieved") == 1 && Application.loadedLevel == 2)
                {
                    PlayerPrefs.SetInt("HighestLevelAchieved", 2);
                }
                else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 2 && Application.loadedLevel == 3)
                {
                    PlayerPrefs.SetInt("HighestLevelAchieved", 3);
                }
                else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 3 && Application.loadedLevel == 4)
                {
                    PlayerPrefs.SetInt("HighestLevelAchieved", 4);
                }
                else if (PlayerPrefs.GetInt("HighestLevelAchieved") == 4 && Application.loadedLevel == 5)
                {
                    PlayerPrefs.SetInt("HighestLevelAchieved", 5);
                }
                print(PlayerPrefs.GetInt("HighestLevelAchieved"));
                gameWin = false;
                // Scenes below index 6 go to the next index, so winning in scene 3 loads scene 4;
                // scene 6 and above return to MainMenu.
                int level = Application.loadedLevel;
                if (level < 6)
                {
                    Application.LoadLevel(level + 1);
                }
                else
                {
                    Application.LoadLevel("MainMenu");
                }
                Time.timeScale = 1;
            }

            if (GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.54f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, RestartStyle))
            {
                audio.PlayOneShot(clicksound);
                gameWin = false;
                Application.LoadLevel(Application.loadedLevel);
                Time.timeScale = 1;
            }

            if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.680f, Screen.height * 0.673f, Screen.height * 0.100f), string.Empty, MenuStyle))
            {
                CarMain.CoinsToDatabase();
                CarMain.resetGameData();
                audio.PlayOneShot(clicksound);
                gameWin = false;
                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");
            }
        }
    }

    /// <summary>
    /// Integer division of the shorter screen side by Ratio; a Ratio of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public virtual int GetFontSize(int Ratio)
    {
        return Mathf.Min(Screen.width, Screen.height) / Ratio;
    }
}

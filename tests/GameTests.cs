/*
 * Plays whole races by feeding start-program commands to Program.Command and asserting on what the
 * game prints. Run swaps Console.Out for a StringWriter, so scene loads, sounds, ad lines and the
 * "show" listing all come back as one string. The constructor rewrites the prefs file, clears the
 * game's static fields and boots scene 0, so each test starts from the same state. Tests run one
 * at a time because the engine's object list and the console are shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the start program's commands, as a player would, and reads what it prints.
/// The engine's and the game's state is static, so each test starts the game afresh.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // PlayerPrefs reads this file on every get, so this also wipes any Coins or
        // HighestLevelAchieved that an earlier test stored.
        File.WriteAllText("PlayerPrefs.txt", "SoundEffect=True\n");
        GameGUI.gameOver = false;
        GameGUI.gameWin = false;
        PlayerCar_Script.Race = false;
        CarMain.resetGameData();
        CoinCollisionDetection.Reset();
        // Boot also puts timeScale back to 1; a Finish test leaves it at 0.
        Program.Boot();
    }

    private static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Command(command);
            }
        }
        finally
        {
            // Restored in finally, so a command that throws does not swallow later tests' output.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Clicks the middle of the button that the last frame drew under that name, on one frame.
    /// </summary>
    private static string Click(string button)
    {
        // Engine.drawn holds only the last frame's draws; if no such button was drawn, Last
        // throws. For a rect at 100,200 of size 50x40, the click lands at 125,220.
        Rect rect = Engine.drawn.Last(d => d.kind == "button" && d.name == button).rect;
        // Invariant formatting keeps a decimal point for Program.Number to parse. "wait 0.1" is
        // Math.Round(0.1 * 10) = 1 frame, and Engine.Frame clears the click after OnGUI, so it
        // counts on that frame only.
        return GameTests.Run(FormattableString.Invariant($"click {rect.x + rect.width / 2} {rect.y + rect.height / 2}"), "wait 0.1");
    }

    private static int Count(string output, string line)
    {
        return output.Split('\n').Count(l => l == line);
    }

    [Fact]
    public void LoadingBarFillsThenMainMenuLoadsOnce()
    {
        Assert.Contains("texture Health-bar at 384,576 size 307x36", GameTests.Run("wait 2", "show"));
        Assert.Equal("scene 1 MainMenu\n", GameTests.Run("wait 5"));
    }

    [Fact]
    public void Level3CountsDownFrom220TicksAtTheEndAndRestarts()
    {
        Assert.Contains("label 03:40 ", GameTests.Run("level 3", "wait 3.5", "show"));
        Assert.Contains("label 03:39 ", GameTests.Run("wait 1.5", "show"));
        // 212 seconds is 2120 frames of 0.1 s each.
        Assert.DoesNotContain("TickTock", GameTests.Run("wait 212"));
        string end = GameTests.Run("wait 7", "show");
        Assert.Equal(5, GameTests.Count(end, "sound TickTock"));
        Assert.Contains("label 00:00 ", end);
        Assert.Contains("panel Game_Over ", end);
        Assert.Contains("scene 3 Level3", GameTests.Click("Restart_N"));
    }

    [Fact]
    public void RaceIsSilentUnlessSoundEffectIsExactlyTrue()
    {
        File.WriteAllText("PlayerPrefs.txt", "SoundEffect=true\n");
        // The lower-case "true" here differs from the constructor's "True".
        Assert.DoesNotContain("sound ", GameTests.Run("level 3", "wait 225"));
    }

    [Fact]
    public void PauseByButtonOrEscapeThenResumeRestartAndMenu()
    {
        Assert.Equal(1, GameTests.Count(GameTests.Run("level 3", "wait 6"), "sound EngineIdle"));
        GameTests.Click("pause-n");
        string paused = GameTests.Run("wait 2", "show");
        Assert.Contains("panel Paused ", paused);
        Assert.Contains("label 03:37 ", paused);
        GameTests.Click("Resume_N");
        string resumed = GameTests.Run("wait 2", "show");
        Assert.DoesNotContain("Paused", resumed);
        Assert.Contains("label 03:35 ", resumed);
        Assert.Contains("panel Paused ", GameTests.Run("key escape", "wait 0.1", "show"));
        Assert.Contains("scene 3 Level3", GameTests.Click("Restart_N"));
        PlayerPrefs.SetInt("Coins", 5);
        CarMain.coins = 2;
        GameTests.Run("key escape", "wait 0.1");
        Assert.Contains("scene 1 MainMenu", GameTests.Click("Home_N"));
        // 5 stored plus 2 race coins: the sum that CarMain.CoinsToDatabase writes.
        Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void MoreThanFiveSecondsOnTerrainEndsTheRace()
    {
        // The exit splits the time on Terrain into two stays of 4.5 s. The next "wait 1" brings
        // the second stay to 5.5 s.
        Assert.DoesNotContain("Game_Over", GameTests.Run("level 2", "enter Terrain", "wait 4.5", "exit Terrain", "wait 1", "enter Terrain", "wait 4.5", "show"));
        Assert.Contains("panel Game_Over ", GameTests.Run("wait 1", "show"));
    }

    [Fact]
    public void EachCoinCountsOnceAndHidesHalfASecondLater()
    {
        // One second at 6 m/s puts the car at x = 6 before it drives past the coins' z of 50, 100
        // and 150.
        Assert.Contains("label 0 at ", GameTests.Run("level 2", "drive 6 0", "wait 1", "drive 0 20", "wait 9", "show"));
        // Loading the level again rebuilds the car at the origin. 2.5 s at 20 m/s reaches z = 50,
        // the first coin.
        string first = GameTests.Run("level 2", "drive 0 20", "wait 2.5", "show");
        Assert.Contains("label 1 at ", first);
        Assert.Contains("objects: HUD PlayerCar Coin Coin Coin ", first);
        Assert.Contains("objects: HUD PlayerCar Coin Coin LeadboltAd ", GameTests.Run("wait 0.5", "show"));
        string end = GameTests.Run("wait 6", "show");
        Assert.Contains("label 3 at ", end);
        Assert.Contains("objects: HUD PlayerCar LeadboltAd ", end);
    }

    [Fact]
    public void SpeedGaugeFollowsTheCarBody()
    {
        string fast = GameTests.Run("level 2", "drive 0 30", "wait 3", "show");
        // Drive sets the body's velocity, which CarMain.Update copies into SpeedMS on each frame.
        Assert.Contains("label 99 kmh ", fast);
        Assert.Contains("texture SpeedNeddle at 127,267 size 12x97 rotated -20", fast);
        Assert.Contains("texture SpeedNeddle at 127,267 size 12x97 rotated -100", GameTests.Run("drive 0 10", "wait 1", "show"));
    }

    [Fact]
    public void FinishWinsTheRaceAndTheLevelCompletePanelMovesOn()
    {
        PlayerPrefs.SetInt("HighestLevelAchieved", 1);
        Assert.Contains("panel Level-Complete ", GameTests.Run("level 2", "enter Finish", "wait 0.1", "show"));
        // CarMain.OnTriggerEnter set this. Frames still run OnGUI with a deltaTime of 0, so the
        // panel's buttons still respond while the clock stands still.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene 3 Level3", GameTests.Click("Next_N"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
        GameTests.Run("level 2", "enter Finish", "wait 0.1");
        GameTests.Click("Next_N");
        // Finishing level 2 a second time leaves the stored value at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
        GameTests.Run("level 6", "enter Finish", "wait 0.1");
        Assert.Contains("scene 1 MainMenu", GameTests.Click("Next_N"));
        GameTests.Run("level 6", "enter Finish", "wait 0.1");
        Assert.Contains("scene 6 Level6", GameTests.Click("Restart_N"));
        CarMain.coins = 2;
        GameTests.Run("enter Finish", "wait 0.1");
        Assert.Contains("scene 1 MainMenu", GameTests.Click("Home_N"));
        // The constructor stored no Coins, so the total is 0 + 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void LeadboltDisplayAdLoadsOnceAndAgainWhenAModuleFails()
    {
        string ad = "Leadbolt: init section YOUR_LEADBOLT_SECTION_ID, type display\nLeadbolt: ad loaded to cache\nLeadbolt: ad loaded\n";
        string race = GameTests.Run("level 2", "wait 2");
        Assert.Contains(ad, race);
        Assert.Equal(1, GameTests.Count(race, "Leadbolt: ad loaded"));
        // Equal demands exactly these three lines. SendMessage calls the method by name on each
        // script of the object found as LeadboltAd.
        Assert.Equal(ad, GameTests.Run("send LeadboltAd onModuleFailedEvent"));
    }
}

/*
 * Checks the game scripts by driving Engine with the same text commands the program reads. Each
 * test then asserts on printed lines, on GUI.drawn from the last OnGUI pass, and on scene objects
 * and static engine state. Console output is caught in a StringWriter that Do reads and empties,
 * so each assertion sees only what its own commands printed. Load rebuilds only the scene, so the
 * constructor resets the other static state before each test. Click positions are on the 1920 by
 * 1080 screen that Engine sets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as the engine's own is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scenes through its frame loop with the commands that a user gives.</summary>
public class GameTests
{
    /// <summary>
    /// Console output is sent here for the whole test.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    private Engine engine;

    public GameTests()
    {
        // A new run of the program: nothing carries over from the last test.
        Console.SetOut(output);
        // Load leaves time scale, audio pause, prefs, the quit flag and the scripts' static pause
        // flags as they were, so each is reset here.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        PlayerPrefs.values.Clear();
        Application.quitted = false;
        SecondScene.ispause = ThirdScene.ispause = false;
        // Frame never clears the tilt, so a tilt from an earlier test would still steer.
        Input.acceleration = default;
    }

    /// <summary>
    /// A new Engine loads the scene at once, so the returned text starts with its load line and
    /// what Awake, Main and Start printed.
    /// </summary>
    private string Play(string scene, string commands)
    {
        engine = new Engine(scene);
        return Do(commands);
    }

    /// <summary>Runs the commands, separated by ';', and returns what was printed since the last call.</summary>
    private string Do(string commands)
    {
        // engine.Do drops empty words, so spaces around ';' and an empty command do no harm.
        foreach (var command in commands.Split(';'))
            engine.Do(command);
        var printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>
    /// Coins(3) gives "coin;coin;coin": three pickups before any frame, each of a different coin.
    /// </summary>
    private static string Coins(int count) => string.Join(";", Enumerable.Repeat("coin", count));
    private static GameObject Find(string name) => GameObject.scene.Find(o => o.name == name);
    /// <summary>
    /// Matched by prefix, and only against the last frame's OnGUI pass.
    /// </summary>
    private static bool Drawn(string item) => GUI.drawn.Any(d => d.StartsWith(item));
    private static string[] Lines(string printed) => printed.Split(Environment.NewLine);

    [Theory]
    [InlineData("jetscene2", " 00 : 44", 5280, 6)]
    [InlineData("jetscene3", " 01 : 11", 8520, 7)]
    public void CountdownAtHalfSpeedRunsOutIntoGameOver(string scene, string firstLabel, int framesToEnd, int points)
    {
        // One coin, then a frame, so the score counts it and the first countdown label is drawn.
        Play(scene, "coin; frames 1");
        Assert.True(Drawn("label " + firstLabel));
        // At half speed a frame is 1/120 second, so 5280 frames count down 44 seconds and 8520
        // count down 71, as the labels show; game over must not show 60 frames early.
        Do($"frames {framesToEnd - 60}");
        Assert.False(Drawn("texture gameover"));
        Do("frames 60");
        Assert.True(Drawn("texture gameover") && Drawn($"label  Score : {points}") && Drawn("label  Coin  :  1"));
        Assert.Equal(0f, Time.timeScale);
        // The click at 400 750 restarts the level, which then runs at full speed again.
        Assert.Contains($"scene {scene} loaded", Do("click 400 750; frames 1"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData("jetscene2", " 00 : 44")]
    [InlineData("jetscene3", " 01 : 11")]
    public void PauseMenuFreezesTheLevelAndItsButtonsWork(string scene, string label)
    {
        // The pause button sits at 1610 50; 240 frames later the countdown still shows its first
        // value, as deltaTime is 0 while paused.
        Play(scene, "frames 1; click 1610 50; frames 240");
        Assert.True(Time.timeScale == 0f && AudioListener.pause && Drawn("label " + label) && !Drawn("button pause1"));
        // The menu's buttons by height: 400 resumes, 500 restarts, 600 goes to MainScene, 700
        // quits.
        Do("click 700 400; frames 2");
        Assert.True(Time.timeScale == 1f && !AudioListener.pause && Drawn("button pause1"));
        Assert.Contains($"scene {scene} loaded", Do("click 1610 50; frames 1; click 700 500; frames 2"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("scene MainScene loaded", Do("click 1610 50; frames 1; click 700 600; frames 1"));
        Assert.Equal(1f, Time.timeScale);
        Do($"load {scene}; click 1610 50; frames 1; click 700 700; frames 1");
        Assert.True(Application.quitted);
    }

    [Theory]
    [InlineData("jetscene2", "dalvevex")]
    [InlineData("jetscene3", "music")]
    public void MusicButtonFlipsTheMusicAndItsPref(string scene, string pref)
    {
        // The music starts off; 1750 50 is the music button.
        Play(scene, "frames 1");
        Assert.False(Find("planemusic").activeSelf);
        Do("click 1750 50; frames 2");
        Assert.True(Find("planemusic").activeSelf && PlayerPrefs.GetInt(pref) == 1 && Drawn("button unmute"));
        Do("click 1750 50; frames 2");
        Assert.True(!Find("planemusic").activeSelf && PlayerPrefs.GetInt(pref) == 0 && Drawn("button mute"));
        // With the music turned on, the level is loaded again and the pref keeps it on.
        Do($"click 1750 50; frames 1; load {scene}");
        Assert.True(Find("planemusic").activeSelf);
    }

    [Fact]
    public void EndpointWithAScoreOver130LoadsLevelThree()
    {
        // 22 coins at 6 points make 132, over 130, so reaching the endpoint loads level three.
        Assert.Contains("scene jetscene3 loaded", Play("jetscene2", Coins(22) + "; frames 2; hit endpoint; frames 1"));
    }

    [Theory]
    [InlineData("jetscene2", 21)]
    [InlineData("jetscene3", 27)]
    public void EndpointWithTooFewPointsOrAFourthGroundHitEndsTheGame(string scene, int coins)
    {
        // 21 coins give 126 in level two and 27 give 189 in level three, both too few; the 10
        // frames let the craft go and the explosion clone appear.
        Play(scene, Coins(coins) + "; frames 2; hit endpoint; frames 10");
        Assert.True(Find("craft") is null && Find("explosion(Clone)") is not null && Drawn("texture gameover"));
        // On the game over screen, 1100 750 goes to MainScene.
        Assert.Contains("scene MainScene loaded", Do("click 1100 750; frames 1"));
        // Three ground hits each leave a MyGameObject clone and the craft survives them; the
        // fourth ends the game.
        Do($"load {scene}; hit ground; hit ground; hit ground; frames 20");
        Assert.Equal(3, GameObject.scene.Count(o => o.name == "MyGameObject(Clone)"));
        Assert.True(Find("craft") is not null && !Drawn("texture gameover") && !Drawn("button pause1"));
        Do("hit ground; frames 20");
        Assert.True(Find("craft") is null && Find("explosion(Clone)") is not null && Drawn("texture gameover"));
    }

    [Fact]
    public void LevelThreeWinScreenLeadsToMainMenuUnpausedOrExits()
    {
        // 28 coins at 7 points make 196, enough to win level three.
        Play("jetscene3", Coins(28) + "; frames 2; hit endpoint; frames 10");
        Assert.True(Drawn("button win"));
        // On the win screen 500 750 leads to MainScene and 1300 750 quits.
        Assert.Contains("scene MainScene loaded", Do("click 500 750; frames 1"));
        Do("load jetscene3; frames 1");
        // Load leaves Time.timeScale alone, so this shows that the way out of the win screen
        // restored full speed.
        Assert.True(Time.timeScale == 1f && Drawn("button pause1"));
        Do(Coins(28) + "; frames 2; hit endpoint; frames 10; click 1300 750; frames 1");
        Assert.True(Application.quitted);
    }

    [Theory]
    [InlineData("jetscene2")]
    [InlineData("jetscene3")]
    public void BackKeyOpensTheQuitScreen(string scene)
    {
        // The key counts only in the frame after the key command.
        Play(scene, "key Escape; frames 1");
        Assert.True(Drawn("texture quitTexture") && Time.timeScale == 0f);
        Assert.Contains("scene MainScene loaded", Do("click 500 750; frames 1"));
        Assert.Equal(1f, Time.timeScale);
        Do($"load {scene}; key Escape; frames 1; click 1300 750; frames 1");
        Assert.True(Application.quitted);
    }

    [Theory]
    [InlineData("jetscene2", 6, "High Scoree")]
    [InlineData("jetscene3", 7, "High Scoreee")]
    public void CoinsScoreAndTheHighScoreIsNotLowered(string scene, int points, string key)
    {
        Play(scene, "coin; frames 1");
        // The picked coin is gone after the frame and the next one is still there.
        Assert.True(Find("coin1") is null && Find("coin2") is not null && Find("coinsound").activeSelf);
        Assert.True(Drawn($"label  Score :  {points}") && Drawn("label  Coin :  1"));
        // Two coins in the first run, then one after reloading: the stored high score stays at two
        // coins' worth.
        Do($"coin; frames 1; load {scene}; coin; frames 1");
        Assert.Equal(2 * points, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void TapSetsTheThrottleAndTiltSteersTheCraft()
    {
        // A tap at height 540, half of 1080, sets a forward force of 15 and the speed gauge to
        // 0.5.
        Play("jetscene2", "tap 540; frames 2");
        var craft = Find("player").transform;
        Assert.Equal(15f, craft.rigidbody.force.z);
        Assert.Equal(0.5f, Find("guiSpeedElement").transform.position.y);
        Do("tilt 0.5 0.5; frames 1");
        Assert.Equal((0.09f, 0.05f), (craft.position.x, craft.position.y));
        // From the starting angles (1, 1, 1), eased twice toward level: turned by 0.45 degrees,
        // banked and pitched a fifth of the way toward 25 degrees.
        Assert.Equal(5.51, craft.eulerAngles.x, 0.05);
        Assert.Equal(1.45, craft.eulerAngles.y, 0.05);
        Assert.Equal(355.51, craft.eulerAngles.z, 0.05);
        Do("tilt 0.05 -0.05; frames 1");
        // A tilt of 0.05 each way leaves the craft where it was.
        Assert.Equal((0.09f, 0.05f), (craft.position.x, craft.position.y));
    }

    [Fact]
    public void CameraEasesBehindAndAboveItsTargetAndLooksAtIt()
    {
        // 60 frames at timeScale 1 are one second.
        Play("jetscene2", "frames 60");
        var camera = Find("camera").transform;
        Assert.InRange(camera.position.y, 4f, 4.9f);
        Assert.Equal(-10, camera.position.z, 0.05);
        // The player stays at the origin here, so looking at it pitches the camera down by
        // atan2(height, 10).
        Assert.Equal(MathF.Atan2(camera.position.y, 10f) * Mathf.Rad2Deg, camera.eulerAngles.x, 0.5);
        // Without a target the camera holds still.
        Find("camera").GetComponent<SmoothFollow>().target = null;
        var held = camera.position;
        Do("frames 10");
        Assert.Equal(held, camera.position);
    }

    [Fact]
    public void CoinsSpinADegreeAFrameAndTheRingFiveDegreesASecond()
    {
        Play("jetscene2", "frames 60");
        // In 60 frames a coin turns a degree a frame, to 60, and the ring 5 degrees in the one
        // second.
        Assert.Equal(60, Find("coin1").transform.eulerAngles.z, 0.05);
        Assert.Equal(5, Find("ring").transform.eulerAngles.z, 0.05);
    }

    [Fact]
    public void CounterLabelShows999()
    {
        var printed = Play("MainScene", "frames 3; gui");
        // Lines splits on Environment.NewLine, so each printed line is matched whole.
        Assert.Contains("text Counter is  :999", Lines(printed));
        // 999 is printed alone just once in three frames.
        Assert.Single(Lines(printed), "999");
    }

    [Fact]
    public void AdMobInterstitialIsAskedForAtAwakeAndShownOnce()
    {
        var printed = Play("MainScene", "frames 3");
        Assert.StartsWith("com.example.googleplayplugin.playads.playintads(YOUR_ADMOB_INTERSTITIAL_UNIT_ID)", Lines(printed)[1]);
        // Shown once, though three frames ran.
        Assert.Single(Lines(printed), "com.example.googleplayplugin.playads.displayInterstitial()");
    }

    [Fact]
    public void ChartboostShowsAnInterstitialAtStartAndOnTheBackKey()
    {
        var printed = Play("MainScene", "frames 1");
        Assert.Contains("Chartboost: init(YOUR_CHARTBOOST_APP_ID, YOUR_CHARTBOOST_APP_SIGNATURE)", Lines(printed));
        Assert.Single(Lines(printed), "Chartboost: showInterstitial(Default)");
        // The back key shows one more interstitial.
        Assert.Single(Lines(Do("key Escape; frames 1")), "Chartboost: showInterstitial(Default)");
    }

    [Fact]
    public void HeyzapStartsAndShowsAnInterstitial()
    {
        // No frames run, so these come from Awake, Main and Start alone.
        var printed = Lines(Play("MainScene", ""));
        Assert.Contains("Heyzap: start(YOUR_HEYZAP_PUBLISHER_ID, 0)", printed);
        Assert.Contains("Heyzap: show interstitial ()", printed);
    }

    [Fact]
    public void LeadboltLoadsADisplayAdAtStartOnFailureAndFromEachLevel()
    {
        // The three lines as one block, in this order.
        string Load(string section) => string.Join(Environment.NewLine, $"Leadbolt: initAdWithSectionId({section}, display)", "Leadbolt: loadAdToCache", "Leadbolt: loadAd");
        Assert.Contains(Load("YOUR_LEADBOLT_SECTION_ID"), Play("MainScene", ""));
        // onModuleFailedEvent, sent to every script, loads the ad again.
        engine.Send("onModuleFailedEvent");
        Assert.Contains(Load("YOUR_LEADBOLT_SECTION_ID"), Do(""));
        // The level scripts' static method uses its own section id.
        SecondScene.Display_LeadboltAd();
        Assert.Contains(Load("YOUR_SECTION_ID"), Do(""));
        ThirdScene.Display_LeadboltAd();
        coincollection2.Display_LeadboltAd();
        coincollection3.Display_LeadboltAd();
        // Each of the three calls adds one more loadAd.
        Assert.Equal(3, Lines(Do("")).Count(l => l == "Leadbolt: loadAd"));
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays through the example's scene. The game keeps one menu a process, so the scene is
// built once and each test brings it to a known state through the game's own calls.
public class GameTests
{
    static GameTests()
    {
        Program.Start("cars");
        // The first visit's steering panel belongs to the start test, which runs its own process.
        Program.Do("click EnterChooseMode");
    }

    static GameManager game { get { return SingletonBehaviour<GameManager>.instance; } }

    // Runs the commands; gives what they logged, then the screen.
    static string Play(params string[] commands)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Array.ForEach(commands, Program.Do);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log + Program.Screen();
    }

    static string Panels()
    {
        return string.Join(",", Program.Screen().Split('\n').Where(line => line.Contains(':')).Select(line => line.Split(':')[0]));
    }

    static string StartLevel(int level)
    {
        game.UnlockLevel(level);
        return Play("click LoadMainMenu", "click EnterLevels", "click SelectLevel Level" + level.ToString("00"));
    }

    static string Win(int level, float seconds = 3.1f)
    {
        StartLevel(level);
        return Play(Enumerable.Range(1, game.gameLevels[level].GetComponentsInChildren<PaletaBehaviour>().Length).Select(i => "collect " + i)
            .Concat(new[] { "wait " + (seconds - 3.1f), "park", "wait 3.1" }).ToArray());
    }

    // Another vehicle type, or a fresh start, runs the example as its own process.
    static string[] Run(string vehicles, string input)
    {
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location + " " + vehicles) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            return process.StandardOutput.ReadToEnd().Split("> ");
        }
    }

    [Fact]
    public void StartShowsChooseRideThenFirstSteeringThenModesWithLocks()
    {
        string[] screens = Run("cars", "click EnterChooseMode\nclick EnterChooseMode\n");
        Assert.Contains("Analytics started", screens[0]);
        Assert.EndsWith("\nChooseRide:\ncamera (0.0, 5.0, -10.0)\n", screens[0]);
        Assert.StartsWith("click EnterChooseMode\nFirstSteering:\ncamera", screens[1]);
        Assert.Contains("Ad: MainMenu\nChooseMode: Lock baby (Lock-OPEN) Lock fun (Lock 1) Lock kids (Lock 1) UltimateLock (Lock 1)\n", screens[2]);
    }

    [Fact]
    public void ModeLocksFollowTheUnlockedLevels()
    {
        game.UnlockLevel(1);
        Assert.Contains("ChooseMode: Lock baby (Lock-OPEN) Lock fun (Lock-OPEN) Lock kids (Lock 1) UltimateLock (Lock 1)", Play("click LoadMainMenu", "click EnterChooseMode"));
    }

    [Fact]
    public void BackRunsTheScreensBackAction()
    {
        Play("click LoadMainMenu", "click EnterChooseMode", "click Back");
        Assert.Equal("ChooseRide", Panels());
        Play("click Back");
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;

        StartLevel(1);
        Play("click Back");
        Assert.Equal(("Pause", 0f), (Panels(), Time.timeScale));
        Play("click OpenHelp", "click Back");
        Assert.Equal("Pause", Panels());
        Play("click Back");
        Assert.Equal(("Game", 1f), (Panels(), Time.timeScale));

        Play("click LoadMainMenu", "click EnterShop", "click Back");
        Assert.Equal("ChooseRide", Panels());
        Play("click EnterSettings", "click Back");
        Assert.Equal("ChooseRide", Panels());
        Play("click EnterLevels", "click SelectLevel Level03", "click VideoNotAvailable");
        Assert.Equal("Levels,AdNotAvailable", Panels());
        Play("click Back");
        Assert.Equal("Levels,UnlockLevel", Panels());
        Play("click Back");
        Assert.Equal("Levels", Panels());
    }

    [Fact]
    public void ShopAndSettingsOpenAndCloseAndSensitivityStaysInRange()
    {
        Play("click LoadMainMenu", "click EnterShop");
        Assert.Equal("Shop", Panels());
        Assert.Contains("Store: nothing to restore", Play("click RestorePruchases", "click LeaveShop"));
        Assert.Equal("ChooseRide", Panels());
        Play("click EnterSettings");
        Assert.Equal("Settings", Panels());
        Play(Enumerable.Repeat("click SensitivityUp", 12).ToArray());
        Assert.Equal(10, game.settings.sensitivity);
        Play(Enumerable.Repeat("click SensitivityDown", 12).ToArray());
        Assert.Equal(0, game.settings.sensitivity);
        Play("click LeaveSettings");
        Assert.Equal("ChooseRide", Panels());
    }

    [Fact]
    public void LevelsShowLocksScoresAndStarsAndGoBack()
    {
        Win(0);
        string levels = Play("click EnterLevels");
        Assert.Contains("Levels: Level03/Label - score \"\" Level03/Lock", levels);
        Assert.Contains("Level00/Label \"0\" Level00/Label - score \"" + game.levelScores[0][0] + "\" Level00/Star3 Level00/Star2 Level00/Star1", levels);
        Play("click Back");
        Assert.Equal("Summary", Panels());
        StartLevel(1);
        Play("click Pause", "click EnterLevels", "click Back");
        Assert.Equal("Pause", Panels());
        Play("click LoadMainMenu", "click EnterLevels", "click Back");
        Assert.Equal("ChooseMode", Panels());
    }

    [Fact]
    public void SelectLevelStartsAnUnlockedLevelAndOffersALockedOne()
    {
        StartLevel(1);
        Assert.Equal((true, 1), (game.inGame, game.currentLevel));
        string unlock = Play("click LoadMainMenu", "click EnterLevels", "click SelectLevel Level03");
        Assert.Contains("UnlockLevel: LevelNumber \"3\"", unlock);
        Assert.Contains("Store: unlockLevel not paid", Play("click PromtProduct UnlockOne"));
        Assert.Contains("Store: unlockAllLevels not paid", Play("click UnlockAllLevel"));
        Assert.Equal(0, game.levelsUnlocked[0][3]);
    }

    [Fact]
    public void GameStartSetsUpHudVehicleCameraAndCrates()
    {
        string screen = StartLevel(1);
        Assert.Contains("Game: Level \"LEVEL 01\" BigLevelBox/BigLevel \"LEVEL 01\" Crates \"00/03\"\n", screen);
        Assert.Contains("vehicle (0.0, 0.0, 0.0) forks 0.20", screen);
        var follow = Camera.main.GetComponent<CamSmoothFollow>();
        Assert.Equal((8f, 4f), (follow.distance, follow.height));
        Assert.DoesNotContain("BigLevel", Play("wait 2.5"));
        Assert.Contains("camera (0.0, 4.0, -8.0)", Play("wait 3"));
        Assert.Contains("Game: Level \"Tutorial\" Crates \"00/02\"\nTutorial:\nTutorialWelcome:\n", StartLevel(0));
    }

    [Fact]
    public void PauseStopsTimeAndHelpPagesWrap()
    {
        StartLevel(1);
        Play("click Pause");
        Assert.Equal(("Pause", 0f), (Panels(), Time.timeScale));
        Play("click OpenHelp", "click HelpNextPage", "click HelpNextPage", "click HelpNextPage");
        Assert.Equal("Help1", Panels());
        Play("click HelpPreviousPage");
        Assert.Equal("Help3", Panels());
        Play("click CloseHelp", "click Resume");
        Assert.Equal(("Game", 1f), (Panels(), Time.timeScale));
    }

    [Fact]
    public void LifterMovesWithinItsHeightsWhilePressed()
    {
        StartLevel(1);
        Assert.Contains("forks 2.00", Play("press up", "wait 1"));
        Assert.Contains("forks 1.28", Play("release up", "press down", "wait 0.2", "release down", "wait 1"));
        Assert.Contains("forks 0.20", Play("press down", "wait 1", "release down"));
    }

    [Fact]
    public void CratesArePickedAndCountedOnceAndGlow()
    {
        StartLevel(1);
        PaletaBehaviour crate = game.gameLevels[1].GetComponentInChildren<PaletaBehaviour>();
        Color glow = crate.crateRenderer.material.GetColor("_TintColor");
        Play("touch 1", "wait 0.5");
        Assert.True(crate.imPicked);
        Assert.False(crate.pointerParticle.activeSelf);
        Assert.NotEqual(glow, crate.crateRenderer.material.GetColor("_TintColor"));
        Assert.Contains("Crates \"01/03\"", Play("collect 1", "collect 1"));
        Assert.Contains("Crates \"00/03\"", Play("uncollect 1"));
        Assert.DoesNotContain("ParkingPointer", Play("collect 1", "collect 2"));
        Assert.Contains("ParkingPointer (20.0, 4.0, 20.0)", Play("collect 3"));
        Assert.DoesNotContain("ParkingPointer", Play("uncollect 2"));
    }

    [Fact]
    public void MapPointersArePlacedAndFollow()
    {
        string map = StartLevel(1);
        Assert.Contains("map PlayerPointer (0.0, 10.0, 0.0) CollectorPointer (-10.0, 2.0, 10.0) CratePointer(Clone) (5.0, 3.0, 10.0) CratePointer(Clone) (10.0, 3.0, 10.0) CratePointer(Clone) (15.0, 3.0, 10.0)", map);
        game.gameLevels[1].GetComponentInChildren<PaletaBehaviour>().transform.position = new Vector3(1, 0, 1);
        Assert.Contains("map PlayerPointer (0.0, 10.0, 2.1) CollectorPointer (-10.0, 2.0, 10.0) CratePointer(Clone) (1.0, 3.0, 1.0)", Play("speed 2", "wait 1", "speed 0"));
    }

    [Fact]
    public void StandingInTheParkingAreaWithAllCratesWins()
    {
        StartLevel(0);
        Play("collect 1", "collect 2", "park", "speed 2", "wait 1");
        Assert.Contains("ProgressBar/Fill ProgressBar/Parked \"0%\" ProgressBar/Speed \"\" ProgressBar/EngineWarning", Program.Screen());
        Assert.Contains("Parked \"35%\" ProgressBar/Speed \"\"\n", Play("speed 0", "wait 1"));
        Assert.DoesNotContain("ProgressBar", Play("unpark"));
        Assert.Contains("Parked \"68%\" ProgressBar/Speed \"\"\n", Play("park", "uncollect 1", "wait 1", "collect 1", "wait 2"));
        Play("wait 1.1");
        Assert.Equal((true, true), (game.gameEnded, game.win));
    }

    [Fact]
    public void WinShowsTheSummaryKeepsTheBestAndUnlocksTheNextLevel()
    {
        Assert.Equal(0, game.levelsUnlocked[0][2]);
        string summary = Win(1);
        Assert.Contains("Summary: Mission \"MISSION 1\" Score \"870\" Time \"00:03\" BestTime \"00:03\" TargetTime \"01:00\" Star1 Star2 Star3 Rank", summary);
        Assert.Contains("camera (0.0, 4.0, -8.0), banner", summary);
        Assert.Equal(1, game.levelsUnlocked[0][2]);
        Assert.Contains("Summary: Mission \"MISSION 1\" Score \"870\" Time \"01:05\" BestTime \"00:03\" TargetTime \"01:00\" Star1 Star2 Rank", Win(1, 65));
        Assert.Contains("Time \"02:05\" BestTime \"00:03\" TargetTime \"01:00\" Star1 Rank", Win(1, 125));
        Assert.Contains("Game: Level \"LEVEL 02\"", Play("click NextLevel"));
        Play("click Retry");
        Assert.Equal((2, false), (game.currentLevel, game.gameEnded));
        Play("click LoadMainMenu");
        Assert.Equal(("ChooseRide", false), (Panels(), game.inGame));
    }

    [Fact]
    public void TutorialRunsFromWelcomeToEnd()
    {
        StartLevel(0);
        Assert.Contains("Tutorial:\nTutorialCrate:\n", Play("click ShowCrateInfo"));
        Assert.Contains("Tutorial:\nTutorialCollector:\n", Play("click ShowCollectorInfo"));
        Assert.Contains("Tutorial:\nTutorialCrateStart:\n", Play("click ShowCrateStart"));
        Assert.Contains("Tutorial:\nTutorialParking:\n", Play("click CloseCrateStart", "collect 1", "collect 2"));
        Assert.Contains("Tutorial:\ncamera", Play("click ShowParkingStart", "click CloseParkingStart", "uncollect 2", "collect 2"));
        Assert.Contains("Tutorial:\nTutorialEnd:\ncamera", Play("park", "wait 3.1"));
        Play("click EndTutorial");
        Assert.Equal("ChooseRide", Panels());
    }

    [Fact]
    public void CrashOffersAContinue()
    {
        game.selectedMode = GameManager.GameModes.baby;
        StartLevel(1);
        Play("speed 2", "wait 1", "crash");
        Assert.Contains("Game:", Program.Screen());
        Assert.Contains("vehicle (0.0, 0.0, 0.0)", Program.Screen());

        game.selectedMode = GameManager.GameModes.fun;
        PlayerPrefs.SetInt("ProtectionFromModefun", 1);
        StartLevel(1);
        Play("crash");
        Assert.Equal(("Game", 0), (Panels(), PlayerPrefs.GetInt("ProtectionFromModefun")));
        Assert.Contains("VideoAddProtection: Protections \"0\"", Play("crash"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Dialog: Crash protection", Play("click BuyProtections"));
        Play("click VideoNotAvailable true");
        Assert.Equal("AdNotAvailable,VideoAddProtection", Panels());
        Play("click CloseVideoNotAvailable");
        Assert.Equal("BuyContinue,VideoAddProtection", Panels());

        Play("click PlayVideo");
        Assert.Equal(("Game", 1f, 2), (Panels(), Time.timeScale, PlayerPrefs.GetInt("ProtectionFromModefun")));
        Play("crash", "crash", "crash", "click CloseVideoPanels");
        Assert.Equal(("SummaryFailed", true, false), (Panels(), game.gameEnded, game.win));

        PlayerPrefs.SetInt("ProtectionFromModefun", -1);
        StartLevel(1);
        Play("crash");
        Assert.Equal(("Game", 1f), (Panels(), Time.timeScale));
        Play("click LoadMainMenu", "click EnterLevels", "click SelectLevel Level03");
        Assert.Equal(GUIController.RewardType.LEVEL, SingletonBehaviour<GUIController>.instance.currentRewardType);
    }

    [Theory]
    [InlineData("planes", "camera (0.0, 8.0, -17.0)\nvehicle (0.0, 0.0, 0.0) fuel 30 throttle 0.5, parking type 1")]
    [InlineData("boats", "camera (0.0, 6.0, -14.0)\nvehicle (0.0, 0.0, 0.0), parking type 0")]
    [InlineData("choppers", "camera (0.0, 9.0, -12.0)\nvehicle (0.0, 0.0, 0.0), parking type 2")]
    public void OtherVehiclesTakeTheirCameraAndLevelSetup(string vehicles, string expected)
    {
        Assert.Contains(expected, Run(vehicles, "click EnterLevels\nclick SelectLevel Level00\nwait 5\n").Last());
    }

    [Fact]
    public void MoreGamesCounterProgressAndRankLabels()
    {
        Play("click LoadMainMenu", "click ShowMoreGames");
        Assert.Equal("ChooseRide,MoreGames", Panels());
        Play("click CloseMoreGames");
        Assert.Equal("ChooseRide", Panels());
        GUIController gui = SingletonBehaviour<GUIController>.instance;
        gui.UpdateCrateCounter(3, 12);
        gui.UpdateProgressBar(0.876f, 0, false);
        gui.UpdateRank(7);
        Assert.Equal(("03/12", "87%", false, "7"), (gui.crateCounter.text, gui.parkingAcc.text, gui.parkingEngineWarning.enabled, gui.worldRanks[1].text));
    }

    [Fact]
    public void SmallPartsScrollDestroyAndFindTheObstacleLayer()
    {
        StartLevel(1);
        var go = new GameObject("Effect");
        Material material = go.AddComponent<MeshRenderer>().material;
        go.AddComponent<ScrollingUVs>();
        go.AddComponent<ParticleDestroyer>();
        Play("wait 1");
        Assert.Equal(1f, material.GetTextureOffset("_MainTex").x, 1);
        Play("wait 9.5");
        Assert.True(go == null);
        Assert.Equal(TagManager.obstacleLayer, game.gameLevels[1].transform.Find("Obstacle").gameObject.layer);
    }
}

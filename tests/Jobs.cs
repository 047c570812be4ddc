/*
 * Drives the whole game through the Play base class, with one test for each job a player can do.
 * Each test starts the game, feeds it input and time through Run commands (wait, key, click, drag,
 * turn), Click and the mode helpers. It then checks what is on screen through Shows, Line, Text
 * and Screen, and what the game printed for music, sounds, links and services through Printed.
 * Values that outlive a run are read back from PlayerPrefs and from Game.Instance and
 * CameraRoot.Instance. Clicks on a newly opened screen come after a wait, so the tests depend on
 * how much game time each screen takes to appear.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// One short test a job of the game.
public class Jobs : Play
{
    [Fact]
    public void Intro_FadesTheLogoUpAndOut_AKeySkipsToTheMenu()
    {
        Run("wait 1");
        Assert.Contains("alpha 0.5", Line("LogoScreen/The"));
        // The trailing space stops this from matching a longer value such as alpha 0.5, so only an
        // alpha of exactly 0 passes.
        Assert.Contains("alpha 0 ", Line("LogoScreen/TM"));
        Run("key", "wait 1.6");
        Assert.False(Shows("LogoScreen/The"));
        Assert.True(Shows("SplashScreen/RateButton"));
    }

    [Fact]
    public void Menu_ItemsAppearInTurn_ButtonsWakeWhenAllAreShown()
    {
        Run("wait 4.75");
        Assert.True(Shows("SplashScreen/PlayButton"));
        Assert.False(Shows("SplashScreen/CopyrightNotice"));
        // A click while items are still appearing must not leave the menu, so the play button is
        // still shown afterwards.
        Click("SplashScreen/PlayButton");
        Assert.True(Shows("SplashScreen/PlayButton"));
        Run("wait 1");
        Assert.True(Shows("SplashScreen/CopyrightNotice"));
        // Split with a count of 3 keeps everything after the second space as one piece, so the
        // check is on how the rest of the line starts.
        Assert.StartsWith("480,32 ", Line("SplashScreen/MsgBox").Split(' ', 3)[2]);
        Assert.Contains("music: BgMusic_SplashScreen", Printed);
        Click("SplashScreen/PlayButton");
        Assert.True(Shows("ModesScreen/PuzzleModeButton"));
    }

    [Fact]
    public void MessageBox_ShowsThePlatformsMessage_AClickOpensItsLink()
    {
        // Web is filled under a lock on itself; the .jpg entry is the image the box should show,
        // and the .txt entry holds the address a click on it should open.
        lock (Web)
        {
            Web["GooglePlay.jpg"] = new byte[] { 1, 2, 3 };
            Web["GooglePlay.txt"] = Encoding.UTF8.GetBytes("https://studio.example/news\n");
        }
        Menu();
        WaitForMessageBox();
        // The $ anchor requires the texture address to end the line, and \d+ accepts any number as
        // that path segment.
        Assert.Matches(@"texture http://msgbox-host\.example/msgBoxes/\d+/GooglePlay\.jpg$", Line("SplashScreen/MsgBox"));
        Click("SplashScreen/MsgBox");
        Assert.Contains("url: https://studio.example/news", Printed);
    }

    [Fact]
    public void ScreenToScreen_MenuToEachScreenAndBack()
    {
        // Each move to another screen is followed by a wait before the next click: 1.2 s when
        // going back to the menu, 0.2 s otherwise.
        Menu();
        Click("SplashScreen/PlayButton");
        Run("wait 0.2");
        Click("ModesScreen/Back");
        Run("wait 1.2");
        Click("SplashScreen/SettingsButton");
        Run("wait 0.2");
        Click("SettingsScreen/Controls");
        Run("wait 0.2");
        Click("ControlsScreen/BackButton");
        Run("wait 0.2");
        Click("SettingsScreen/Back");
        Run("wait 1.2");
        Click("SplashScreen/CreditsButton");
        Run("wait 0.2");
        Assert.True(Shows("CreditsScreen/Credits"));
        Click("CreditsScreen/Back");
        Run("wait 0.2");
        Assert.True(Shows("SplashScreen/QuitButton"));
        Assert.False(Shows("CreditsScreen/Credits"));
    }

    [Fact]
    public void PuzzleMode_BuildsTheBlock_MatchesScore_FinishingKeepsTheRecords()
    {
        Menu();
        Click("SplashScreen/PlayButton");
        Run("wait 0.5");
        Click("ModesScreen/PuzzleModeButton");
        Run("wait 1");
        // A unit rotation has w equal to 1 only when it is the identity, so any other w shows the
        // camera has begun to turn one second into the mode.
        Assert.NotEqual(1, CameraRoot.Instance.transform.rotation.w);
        Run("wait 3");
        // 216 is the full block; one match takes two cubes off, giving 214 below, and adds 10 to
        // the score.
        Assert.Equal(216, Game.Instance.NumCubesLeft);
        Click("ControlsScreen/PlayButton");
        Run("wait 0.2");
        Match();
        Assert.Equal("10", Text("HUD/CurrentScoreVal"));
        Assert.Equal(214, Game.Instance.NumCubesLeft);
        Run("wait 1");
        FinishWithCheat();
        Assert.True(Shows("NewRecordTimeAndScoreScreen/Title"));
        Assert.Equal(10, PlayerPrefs.GetFloat("RecordPuzzleModeScore"));
        Assert.Equal(Text("HUD/CurrentPlayTimeVal"), Text("HUD/RecordPlayTimeVal"));
        // Split gives one more part than there are sound lines; for example, 5 lines give 6 parts.
        // The check against sounds + 3 therefore needs at least four new sound lines in the next
        // two seconds.
        int sounds = Printed.Split("sound: ").Length;
        Run("wait 2");
        Assert.True(Printed.Split("sound: ").Length > sounds + 3);
    }

    [Fact]
    public void CubeAttackMode_WavesFillTheBlock_MatchedCubesGo_AFullBlockEndsIt()
    {
        // Cube attack starts with 8 cubes and has 16 after 4 s.
        StartMode("CubeAttackModeButton");
        Assert.Equal(8, Game.Instance.NumCubesLeft);
        Run("wait 4");
        Assert.Equal(16, Game.Instance.NumCubesLeft);
        // Both cubes of one type are clicked in a single Run, and 0.02 s later the pair must be
        // gone.
        var pair = PairOfOneType();
        Run("click " + pair[0], "click " + pair[1]);
        Run("wait 0.02");
        Assert.Equal(14, Game.Instance.NumCubesLeft);
        // Counting live objects that have a Cube component checks that the matched cubes left the
        // scene, not only the game's count.
        Assert.Equal(14, Engine.Objects.Count(o => o.GetComponent<Cube>() != null));
        // Up to 300 one-second waits give the waves time to fill the block to 216; the loop stops
        // as soon as it is full, and 0.1 s more passes before the end screen is checked.
        for (int i = 0; i < 300 && Game.Instance.NumCubesLeft < 216; i++) Run("wait 1");
        Run("wait 0.1");
        Assert.True(Shows("NewRecordTimeAndScoreScreen/Title"));
        Assert.Equal(10, PlayerPrefs.GetFloat("RecordCubeAttackModeScore"));
        Assert.True(PlayerPrefs.GetFloat("RecordCubeAttackModePlayTime") > 60);
    }

    [Fact]
    public void StationaryCameraMode_NeverTurns_HUDRestartAndStartNew_WinEarnsTheAchievement()
    {
        StartMode("StationaryCameraModeButton");
        Assert.False(Shows("HUD/ResetCameraButton"));
        var turned = CameraRoot.Instance.transform.rotation;
        // In this mode a drag must leave the camera's rotation as it was; Assert.Equal compares
        // the four fields of the two rotations.
        Run("drag 100 100 300 300");
        Assert.Equal(turned, CameraRoot.Instance.transform.rotation);
        // Start New is clicked up to 10 times, with a 3 s wait each, until some cube type appears
        // at least twice, so Match has a pair to clear.
        for (int i = 0; i < 10 && !Cubes.GroupBy(c => c.type).Any(g => g.Count() > 1); i++)
        {
            Click("HUD/HUDStartNewButton");
            Run("wait 3");
        }
        Match();
        Assert.Equal(214, Game.Instance.NumCubesLeft);
        Click("HUD/HUDRestartButton");
        Assert.Equal(216, Game.Instance.NumCubesLeft);
        Assert.Equal(0, Game.Instance.CurrentScore);
        FinishWithCheat();
        Assert.True(Shows("StationaryCameraModeWonScreen/Title"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoRotatingAround"));
    }

    [Fact]
    public void TimedMode_FrozenUntilPlay_CountsDownAndCleared_TimeUpKeepsTheRecord()
    {
        Menu();
        Click("SplashScreen/PlayButton");
        Run("wait 0.5");
        Click("ModesScreen/OneMinuteModeButton");
        // Five seconds on the controls screen leave the timer at 01:00:00, since it stays frozen
        // until play; the first field is minutes.
        Run("wait 5");
        Assert.Equal("01:00:00", Text("HUD/TimeRemainingVal"));
        Click("ControlsScreen/PlayButton");
        Run("wait 0.5");
        Assert.StartsWith("00:59:", Text("HUD/TimeRemainingVal"));
        Match();
        Assert.Equal("2", Text("HUD/CurrentClearedCubesVal"));
        // Sixty more seconds run the timer out, and the record keeps the 2 cubes cleared by the
        // one match.
        Run("wait 60");
        Assert.Equal("00:00:00", Text("HUD/TimeRemainingVal"));
        Assert.True(Shows("TimedModeNewRecordScreen/Title"));
        Assert.Equal(2, PlayerPrefs.GetInt("RecordOneMinuteModeClearedCubes"));
    }

    [Fact]
    public void TurningTheBlock_ADragTurnsTheCamera_ResetCameraTurnsItBack()
    {
        StartMode("PuzzleModeButton");
        var before = Cubes;
        // An 80-pixel drag must change the cubes the test reads and the camera's local rotation;
        // the reset button then returns that rotation to the identity.
        Run("drag 100 100 180 100");
        Assert.NotEqual(before, Cubes);
        Assert.NotEqual(Quaternion.identity, CameraRoot.Instance.transform.localRotation);
        Click("HUD/ResetCameraButton");
        Assert.Equal(Quaternion.identity, CameraRoot.Instance.transform.localRotation);
    }

    [Fact]
    public void PauseAndResume_WithTheImageAndTheTextButtons()
    {
        StartMode("PuzzleModeButton");
        Click("HUD/PauseButton");
        // Screen[0] ends with the time scale: 0 while paused and 1 after a resume.
        Assert.EndsWith("timeScale 0", Screen[0]);
        var playTime = Text("HUD/CurrentPlayTimeVal");
        Run("wait 1");
        // With the time scale at 0, a one-second wait leaves the shown play time unchanged.
        Assert.Equal(playTime, Text("HUD/CurrentPlayTimeVal"));
        Click("PauseScreen/ResumeButton");
        Assert.EndsWith("timeScale 1", Screen[0]);
        Assert.False(Shows("PauseScreen/ResumeButton"));
        Click("HUD/PauseButton");
        Run("wait 0.2");
        Click("PauseScreen/TextResumeButton");
        Assert.EndsWith("timeScale 1", Screen[0]);
        Assert.NotEqual(playTime, Text("HUD/CurrentPlayTimeVal"));
        FinishWithCheat();
        // After finishing, Close on the record screen hides it, and the time scale is still 1.
        Run("wait 1.1");
        Click("NewRecordTimeScreen/Close");
        Assert.False(Shows("NewRecordTimeScreen/Title"));
        Assert.EndsWith("timeScale 1", Screen[0]);
    }

    [Fact]
    public void RestartStartNewAndStop_FromThePauseScreenAndAnEndScreen()
    {
        StartMode("PuzzleModeButton");
        Match();
        Click("HUD/PauseButton");
        Run("wait 0.2");
        // Restart from the pause screen brings back the full block and a zero score without any
        // wait.
        Click("PauseScreen/TextRestartButton");
        Assert.Equal(216, Game.Instance.NumCubesLeft);
        Assert.Equal("0", Text("HUD/CurrentScoreVal"));
        var block = Cubes;
        Click("HUD/PauseButton");
        Run("wait 0.2");
        // Start New builds a different block, so 3 s later the cubes differ from the ones kept in
        // block.
        Click("PauseScreen/TextStartNewButton");
        Run("wait 3");
        Assert.NotEqual(block, Cubes);
        Click("HUD/PauseButton");
        Run("wait 0.2");
        Click("PauseScreen/TextStopButton");
        // Stop turns the puzzle mode object off and hides the HUD, and 1.2 s later the menu is
        // back.
        Assert.False(Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf);
        Assert.False(Shows("HUD/PauseButton"));
        Run("wait 1.2");
        Assert.True(Shows("SplashScreen/PlayButton"));
    }

    [Fact]
    public void SettingsToggles_AreKeptAcrossARestart_AndShownByTheRightButton()
    {
        // A temporary file backs PlayerPrefs; opening it again before the second Start makes the
        // game read back what the first run saved, as it would after a restart.
        string file = Path.GetTempFileName();
        PlayerPrefs.Open(file);
        Start();
        OpenSettings();
        // Each Off button is clicked with a short wait after it; after the restart the matching On
        // buttons must show and the leaderboards Off button must be hidden.
        foreach (var toggle in new[] { "TurnTimerOffBtn", "TurnSkyBoxOffBtn", "TurnWeldelinCompanyMsgOffBtn", "TurnLeaderboardsOffBtn" })
        {
            Click("SettingsScreen/" + toggle);
            Run("wait 0.2");
        }
        Click("SettingsScreen/Controls");
        Run("wait 0.2");
        Click("ControlsScreen/ShowControlsAtGameStartBtn");
        PlayerPrefs.Open(file);
        Start();
        OpenSettings();
        foreach (var toggle in new[] { "TurnTimerOnBtn", "TurnSkyBoxOnBtn", "TurnWeldelinCompanyMsgOnBtn", "TurnLeaderboardsOnBtn" })
            Assert.True(Shows("SettingsScreen/" + toggle));
        Assert.False(Shows("SettingsScreen/TurnLeaderboardsOffBtn"));
        Click("SettingsScreen/Controls");
        Run("wait 0.2");
        Assert.True(Shows("ControlsScreen/DoNotShowControlsAtGameStartBtn"));
        // The file is deleted once the values have been read back; the rest of the test checks how
        // the game behaves with those settings off.
        File.Delete(file);
        Click("ControlsScreen/BackButton");
        Run("wait 0.2");
        Click("SettingsScreen/Back");
        Run("wait 1.2");
        // Split(' ')[2] is the third space-separated field of the message box line, and only its
        // start is compared.
        Assert.StartsWith("128480,", Line("SplashScreen/MsgBox").Split(' ')[2]);
        StartMode("PuzzleModeButton");
        Assert.Contains(" skybox - ", Screen[0]);
        Assert.False(Shows("HUD/CurrentScoreVal"));
    }

    [Fact]
    public void Volume_ButtonsSetAndKeepIt_TheKnobFollows()
    {
        OpenSettings();
        // Button 03 sets the music volume to 0.3 and button 08 sets the sound effects to 0.8, as
        // the printed volumes below show.
        Click("SettingsScreen/MusicVolumeButton03");
        Click("SettingsScreen/SoundFXVolumeButton08");
        Assert.Equal(KnobX("SettingsScreen/MusicVolumeButton03"), KnobX("SettingsScreen/MusicVolumeKnob"));
        // Clearing the builder behind printed empties Printed, so the anchored pattern below sees
        // only lines written from here on.
        printed.GetStringBuilder().Clear();
        Click("SettingsScreen/Back");
        Run("wait 1.2");
        // Leaving settings must print exactly one music line and one cube sound line, each at its
        // chosen volume.
        Assert.Matches(@"^music: BgMusic_SplashScreen volume 0\.3\s+sound: Cube\d+Sound\d volume 0\.8\s+$", Printed);
        // A second Start checks that the volumes survive a restart: the music prints at 0.3 again
        // and both knobs sit over their buttons.
        Start();
        printed.GetStringBuilder().Clear();
        OpenSettings();
        Assert.Contains("music: BgMusic_SplashScreen volume 0.3", Printed);
        Assert.Matches(@"sound: Cube\d+Sound\d volume 0\.8\s+$", Printed);
        Assert.Equal(KnobX("SettingsScreen/MusicVolumeButton03"), KnobX("SettingsScreen/MusicVolumeKnob"));
        Assert.Equal(KnobX("SettingsScreen/SoundFXVolumeButton08"), KnobX("SettingsScreen/SoundFXVolumeKnob"));
    }

    /// <summary>
    /// Knobs and buttons are compared by world x, which Transform.position works out through the
    /// parent chain.
    /// </summary>
    float KnobX(string path) => Find(path).transform.position.x;

    [Fact]
    public void ResetLocalRecords_SetsEveryRecordBack()
    {
        StartMode("PuzzleModeButton");
        Match();
        FinishWithCheat();
        Run("wait 1.1");
        Click("NewRecordTimeAndScoreScreen/StopButton");
        Run("wait 1.2");
        Click("SplashScreen/SettingsButton");
        Run("wait 0.2");
        Click("SettingsScreen/ResetLocalRecordsButton");
        // Reset sets the record play time back to -1 and the puzzle score record back to 0.
        Assert.Equal(-1, PlayerPrefs.GetFloat("RecordPlayTime"));
        Assert.Equal(0, PlayerPrefs.GetFloat("RecordPuzzleModeScore"));
    }

    [Fact]
    public void Tweets_CarryTheNumbersOfTheGameJustPlayed()
    {
        StartMode("PuzzleModeButton");
        Match();
        FinishWithCheat();
        Run("wait 1.1");
        Click("NewRecordTimeAndScoreScreen/TweetRecordScoreButton");
        // The tweet text is URL-encoded, with %20 for a space and %23 for #, and must carry the 10
        // points just scored.
        Assert.Contains("record%20score%20in%20%23", Printed);
        Assert.Contains("!%2010%20points!%20http://studio.example", Printed);
        Click("NewRecordTimeAndScoreScreen/TweetRecordTimeButton");
        Assert.Matches(@"record%20time%20in%20%23\w+!%20%20\d+\.\d\d%20Seconds!", Printed);
        Click("NewRecordTimeAndScoreScreen/StartNewButton");
        Run("wait 5");
        FinishWithCheat();
        Run("wait 1.1");
        Click("PuzzleModeWonScreen/TweetWonButton");
        // The HUD play time reads like 00:02:37; int.Parse on the middle field drops the leading
        // zero, so the tweet must say 2.37 Seconds, with 0 points because this game had no match.
        var time = Text("HUD/CurrentPlayTimeVal").Split(':');
        Assert.Matches($@"url: https://twitter.com/intent/tweet\?text=I%20won%20a%20game%20of%20%23\w+%20in%20{int.Parse(time[1])}\.{time[2]}%20Seconds%20with%200%20points", Printed);
    }

    [Fact]
    public void LikeAndRate_ImageAndTextButtonsOpenTheirAddresses()
    {
        Menu();
        Click("SplashScreen/LikeButton");
        Click("SplashScreen/RateButton");
        Click("SplashScreen/CreditsButton");
        Run("wait 0.2");
        Click("CreditsScreen/TextLikeButton");
        Click("CreditsScreen/TextRateButton");
        // Only url lines are kept, in click order, and the image buttons and the text buttons must
        // open the same two addresses.
        var urls = Printed.Split('\n').Where(l => l.StartsWith("url: ")).ToArray();
        Assert.Equal(new[] { "url: http://studio.example/like", "url: http://studio.example/rate", "url: http://studio.example/like", "url: http://studio.example/rate" }, urls);
    }

    [Fact]
    public void Leaderboards_AmazonBuildStartsTheService_ShowsTheOverlay_SendsScores()
    {
        Start("amazon");
        Assert.Contains("log: Service is ready", Printed);
        Menu();
        Click("SplashScreen/LeaderboardsButton");
        Assert.Contains("leaderboards overlay: ", Printed);
        Click("SplashScreen/PlayButton");
        Run("wait 0.5");
        Click("ModesScreen/PuzzleModeButton");
        Run("wait 4");
        Click("ControlsScreen/PlayButton");
        Run("wait 2");
        FinishWithCheat();
        // A cheat finish after 2 s of play must send a puzzle time of 2 and a score of 0 to the
        // leaderboards.
        Assert.Matches(@"leaderboard: \w+PuzzleModeTime 2\s", Printed);
        Assert.Matches(@"leaderboard: \w+PuzzleModeScore 0\s", Printed);
    }

    [Fact]
    public void Quit_ImageAndTextButtons()
    {
        Menu();
        Click("SplashScreen/QuitButton");
        Assert.True(Application.quitRequested);
        Start();
        StartMode("PuzzleModeButton");
        Click("HUD/PauseButton");
        Run("wait 0.2");
        Click("PauseScreen/TextQuitButton");
        Assert.True(Application.quitRequested);
        // The second Start does not clear Printed, so the count of 2 covers one quit line from
        // each button.
        Assert.Equal(2, Printed.Split('\n').Count(l => l == "quit"));
    }

    [Fact]
    public void MusicAndSounds_ATrackAGame_TheNextWhenItEnds_CubeAndButtonSounds()
    {
        StartMode("PuzzleModeButton");
        Assert.Matches(@"music: BgMusic0[1-4] volume 0\.5\s", Printed);
        printed.GetStringBuilder().Clear();
        Run("wait 60");
        // After 60 s the output holds exactly one music line, at the same volume.
        Assert.Matches(@"^music: BgMusic0[1-4] volume 0\.5\s+$", Printed);
        var cube = Cubes[0];
        Run("click " + cube.at);
        // The sound name is built from the cube's name, so the click must play one of that cube's
        // three sounds.
        Assert.Matches($@"sound: {cube.name}Sound[1-3] volume 0\.5\s+$", Printed);
        var other = Cubes.First(c => c.type != cube.type);
        Run("click " + other.at);
        // Clicking a cube of another type second plays the mismatch sound.
        Assert.EndsWith("sound: Mismatch01 volume 0.5", Printed.Trim());
        printed.GetStringBuilder().Clear();
        Click("HUD/PauseButton");
        Assert.StartsWith("sound: Cube", Printed);
    }

    [Fact]
    public void ScreenFitting_TextsScaledToTheScreen_TheScreenFlipsWhenTheDeviceTurnsOver()
    {
        Start("1920x1200");
        Menu();
        Click("SplashScreen/CreditsButton");
        Run("wait 0.2");
        // On a 1920 by 1200 screen the credits text must be scaled to size 39.
        Assert.Contains(" size 39 ", Line("CreditsScreen/TextLikeButton/text"));
        Run("turn LandscapeRight", "wait 0.1");
        Assert.StartsWith("screen 1920x1200 LandscapeRight ", Screen[0]);
        // Portrait is ignored, so the screen stays LandscapeRight until the device turns to
        // LandscapeLeft.
        Run("turn Portrait", "wait 0.1");
        Assert.StartsWith("screen 1920x1200 LandscapeRight ", Screen[0]);
        Run("turn LandscapeLeft", "wait 0.1");
        Assert.StartsWith("screen 1920x1200 LandscapeLeft ", Screen[0]);
    }

    [Fact]
    public void TimeInfo_ShowsPlayTimeTimeScaleAndRealTime()
    {
        StartMode("PuzzleModeButton");
        Run("wait 1");
        Click("HUD/PauseButton");
        var info = Text("HUD/TimeInfo");
        // The \\n in the pattern matches a backslash followed by n, so the text holds that pair
        // literally, not a line break; 1\d\.\d+ requires a real time of at least 10 and under 20
        // seconds.
        Assert.Matches(@"^Current play time: 1\.\d+\\nTime scale: 0\\nrealtimeSinceStartup: 1\d\.\d+$", info);
    }

    [Fact]
    public void InspectorSwitches_ClearPlayerPrefsAtStart_FinishCheatEndsAGameAtOnce()
    {
        // A record stored before Start must be gone afterwards, which shows that ClearPlayerPrefs
        // ran at startup.
        PlayerPrefs.SetFloat("RecordPuzzleModeScore", 50);
        Start("ClearPlayerPrefs", "ActivateFinishCheat");
        Assert.Equal(0, PlayerPrefs.GetFloat("RecordPuzzleModeScore"));
        StartMode("FiveMinutesModeButton");
        // With the finish cheat on, the five-minute mode ends as soon as it starts, showing the
        // time-over screen and a timer of zero.
        Assert.True(Shows("TimedModeOverScreen/Title"));
        Assert.Equal("00:00:00", Text("HUD/TimeRemainingVal"));
    }
}

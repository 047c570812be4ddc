using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Rules : Play
{
    [Fact]
    public void TimedMode_ClearingTheBlockBuildsAFreshOne()
    {
        StartMode("TenMinutesModeButton");
        var block = Game.Instance.SpawnedCubes.ToArray();
        // Grouping by type and chunking by two pairs cubes of one type, which takes every type to
        // have an even count. Calling Select on both cubes of a pair matches them without their
        // needing to be on screen.
        foreach (var pair in block.GroupBy(c => c.CubeTypeNum).SelectMany(g => g.Chunk(2)))
        {
            pair[0].Select();
            pair[1].Select();
            Run("wait 0.02");
        }
        Assert.Equal("216", Text("HUD/CurrentClearedCubesVal"));
        Run("wait 3");
        Assert.Equal(216, Game.Instance.NumCubesLeft);
        // Unity's == treats destroyed objects as null, so this shows that the whole old block was
        // removed rather than reused.
        Assert.All(block, cube => Assert.True(cube == null));
        var time = Text("HUD/TimeRemainingVal");
        Run("wait 1");
        Assert.NotEqual(time, Text("HUD/TimeRemainingVal"));
    }

    [Fact]
    public void Selecting_AMismatchBuzzesAndKeepsTheSecond_TheSameCubeTwiceKeepsIt()
    {
        StartMode("PuzzleModeButton");
        var first = Cubes[0];
        var second = Cubes.First(c => c.type != first.type);
        Run("click " + first.at, "click " + second.at);
        Assert.EndsWith("sound: Mismatch01 volume 0.5", Printed.Trim());
        Assert.Equal(1, Game.Instance.NumSelectedCubes);
        Assert.Equal(second.name, Game.Instance.SpawnedCubes[Game.Instance.FirstSelectedCubeNum].name);
        // Clicking the cube that is already selected also plays the mismatch sound, but it neither
        // clears it nor scores.
        Run("click " + second.at);
        Assert.EndsWith("sound: Mismatch01 volume 0.5", Printed.Trim());
        Assert.Equal(1, Game.Instance.NumSelectedCubes);
        Assert.Equal(216, Game.Instance.NumCubesLeft);
        Assert.Equal("0", Text("HUD/CurrentScoreVal"));
    }

    [Fact]
    public void Multiplier_RisesOnAMatchInsideTheComboTime_FallsAfterIt()
    {
        StartMode("PuzzleModeButton");
        Match();
        Match();
        Assert.Equal("2", Text("HUD/CurrentMultiplierVal"));
        Assert.Equal("30", Text("HUD/CurrentScoreVal"));
        // Three seconds with no match drops the multiplier back to 1. The match after that, made
        // at 1, adds 10 and takes the score from 30 to 40.
        Run("wait 3");
        Assert.Equal("1", Text("HUD/CurrentMultiplierVal"));
        Run("wait 2");
        Match();
        Assert.Equal("40", Text("HUD/CurrentScoreVal"));
    }

    [Fact]
    public void PuzzleEnd_ShowsTheRecordScreenThatFits()
    {
        StartMode("PuzzleModeButton");
        Match();
        // Each finish is compared with the records that the earlier games in this test stored. The
        // order of the four games decides which end screen is expected, and the last game beats no
        // record.
        Run("wait 4");
        FinishWithCheat();
        Assert.True(Shows("NewRecordTimeAndScoreScreen/Title"));
        NewGame("NewRecordTimeAndScoreScreen");
        FinishWithCheat();
        Assert.True(Shows("NewRecordTimeScreen/Title"));
        NewGame("NewRecordTimeScreen");
        Match();
        Match();
        FinishWithCheat();
        Assert.True(Shows("NewRecordScoreScreen/Title"));
        NewGame("NewRecordScoreScreen");
        Run("wait 2");
        FinishWithCheat();
        Assert.True(Shows("PuzzleModeWonScreen/Title"));
        Assert.False(Shows("NewRecordScoreScreen/Title"));
    }

    void NewGame(string endScreen)
    {
        Run("wait 1.1");
        Click(endScreen + "/StartNewButton");
        Run("wait 3");
    }

    /// <summary>
    /// One match clears 2 cubes, so the stored record is 2. The restarted run ends with 0 cleared
    /// and leaves that record unchanged.
    /// </summary>
    [Fact]
    public void TimedRecord_OnlyAHigherCountIsKept_RestartFromTheEndScreenPlaysOn()
    {
        StartMode("OneMinuteModeButton");
        Match();
        FinishWithCheat();
        Assert.True(Shows("TimedModeNewRecordScreen/Title"));
        Run("wait 1.1");
        Click("TimedModeNewRecordScreen/RestartButton");
        Run("wait 1");
        Assert.NotEqual("01:00:00", Text("HUD/TimeRemainingVal"));
        Assert.Equal("0", Text("HUD/CurrentClearedCubesVal"));
        FinishWithCheat();
        Assert.True(Shows("TimedModeOverScreen/Title"));
        Assert.False(Shows("TimedModeNewRecordScreen/Title"));
        Assert.Equal(2, PlayerPrefs.GetInt("RecordOneMinuteModeClearedCubes"));
    }

    [Fact]
    public void MessageBox_FallsBackOnAFailedLoad_AndOnATextThatIsNoWebAddress()
    {
        Menu();
        WaitForMessageBox();
        Assert.EndsWith("texture DefaultImage", Line("SplashScreen/MsgBox"));
        Click("SplashScreen/MsgBox");
        Assert.EndsWith("url: http://msgbox-host.example/", Printed.Trim());
        // Web is locked because the background listener thread reads it while serving requests.
        lock (Web)
        {
            Web["Amazon.jpg"] = new byte[] { 1 };
            Web["Amazon.txt"] = Encoding.UTF8.GetBytes("studio.example/news");
        }
        // The scene is rebuilt with the start argument while settings stay in the store. The files
        // were placed beforehand so that the download finds them.
        Start("amazon");
        Menu();
        WaitForMessageBox();
        Assert.EndsWith("/Amazon.jpg", Line("SplashScreen/MsgBox"));
        Click("SplashScreen/MsgBox");
        // The image from the server is shown, but the text has no scheme, so the click still opens
        // the fallback address.
        Assert.EndsWith("url: http://msgbox-host.example/", Printed.Trim());
    }

    [Fact]
    public void GooglePlayBuild_SendsNothingToTheLeaderboard()
    {
        Menu();
        Click("SplashScreen/LeaderboardsButton");
        StartMode("FiveMinutesModeButton");
        Match();
        FinishWithCheat();
        Assert.True(Shows("TimedModeNewRecordScreen/Title"));
        Assert.DoesNotContain("leaderboard", Printed);
        Assert.DoesNotContain("Service is ready", Printed);
    }

    [Fact]
    public void FormattedTimes_ForTheHUDAndForTweets()
    {
        var game = Game.Instance;
        Assert.Equal("00:00:00", game.ReturnFormattedTimePlayed(0));
        // Times read minutes, seconds and hundredths, so 65.25 gives 01:05:25. From 3600 on the
        // text is Hour+.
        Assert.Equal("01:05:25", game.ReturnFormattedTimePlayed(65.25f));
        Assert.Equal("59:59:50", game.ReturnFormattedTimePlayed(3599.5f));
        Assert.Equal("Hour+", game.ReturnFormattedTimePlayed(3600));
        game.PlaytimeTimer = 61.5f;
        // Spaces come out as %20, and "Minute" is singular for exactly one minute. Below a minute
        // only the seconds part is given.
        Assert.Equal("%201%20Minute%20and%201.50%20Seconds", game.ReturnFormattedPlayTimeForTwitter(false));
        game.PlaytimeTimer = 125.25f;
        Assert.Equal("%202%20Minutes%20and%205.25%20Seconds", game.ReturnFormattedPlayTimeForTwitter(false));
        game.PlaytimeTimer = 0.5f;
        Assert.Equal("%200.50%20Seconds", game.ReturnFormattedPlayTimeForTwitter(false));
        game.PlaytimeTimer = 3700;
        Assert.Equal("Hour%20Plus", game.ReturnFormattedPlayTimeForTwitter(false));
    }

    [Fact]
    public void TestableSlots_AnEdgeSlotQueuesNoNeighbourInAnotherRowOrLayer_ASlotIsQueuedOnce()
    {
        // The expected slots follow a row of 6 and a layer of 36. Slot 11 queues 10, 5, 17 and 47,
        // but not 12, which starts the next row. Edge slots lose the neighbours that would wrap
        // into another row or layer.
        Assert.Equal(new[] { 4, 11, 41 }, Queued(5));
        Assert.Equal(new[] { 5, 10, 17, 47 }, Queued(11));
        Assert.Equal(new[] { 24, 31, 66 }, Queued(30));
        Assert.Equal(new[] { 144, 181, 186 }, Queued(180));
        Assert.Equal(new[] { 179, 209, 214 }, Queued(215));
        // Slots 0 and 7 both queue 1 and 6, and each appears only once.
        Assert.Equal(new[] { 1, 6, 8, 13, 36, 43 }, Queued(0, 7));
    }

    /// <summary>
    /// Both the list and the used-slot array are reset on every call. Each slot is marked used
    /// before it is processed, and the result is sorted so that queue order does not matter.
    /// </summary>
    static int[] Queued(params int[] filled)
    {
        var game = Game.Instance;
        game.TestableSlotsList = new ArrayList();
        game.AlreadyUsedSlotsTrackingArray = new bool[Game.NUM_SPAWNED_CUBES];
        foreach (var slot in filled)
        {
            game.AlreadyUsedSlotsTrackingArray[slot] = true;
            game.ProcessAddingToTestableSlots(slot);
        }
        return game.TestableSlotsList.Cast<int>().OrderBy(s => s).ToArray();
    }
}

using System.Linq;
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
        Click("SplashScreen/PlayButton");
        Assert.True(Shows("SplashScreen/PlayButton"));
        Run("wait 1");
        Assert.True(Shows("SplashScreen/CopyrightNotice"));
        Assert.StartsWith("480,32 ", Line("SplashScreen/MsgBox").Split(' ', 3)[2]);
        Assert.Contains("music: BgMusic_SplashScreen", Printed);
        Click("SplashScreen/PlayButton");
        Assert.True(Shows("ModesScreen/PuzzleModeButton"));
    }

    [Fact]
    public void MessageBox_ShowsThePlatformsMessage_AClickOpensItsLink()
    {
        lock (Web)
        {
            Web["GooglePlay.jpg"] = new byte[] { 1, 2, 3 };
            Web["GooglePlay.txt"] = System.Text.Encoding.UTF8.GetBytes("https://studio.example/news\n");
        }
        Menu();
        for (int i = 0; i < 100 && Line("SplashScreen/MsgBox").EndsWith("texture -"); i++)
        {
            Thread.Sleep(20);
            Run("wait 0.05");
        }
        Assert.Matches(@"texture http://msgbox-host\.example/msgBoxes/\d+/GooglePlay\.jpg$", Line("SplashScreen/MsgBox"));
        Click("SplashScreen/MsgBox");
        Assert.Contains("url: https://studio.example/news", Printed);
    }

    [Fact]
    public void ScreenToScreen_MenuToEachScreenAndBack()
    {
        Menu();
        Click("SplashScreen/PlayButton");
        Run("wait 0.2");
        Click("ModesScreen/Back");
        Run("wait 1.2");
        Click("SplashScreen/SettingsButton");
        Run("wait 0.2");
        Click("SettingsScreen/Controls");
        Run("wait 0.2");
        Assert.True(Shows("ControlsScreen/BackButton"));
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
        Assert.NotEqual(Quaternion.identity.w, CameraRoot.Instance.transform.rotation.w);
        Run("wait 3");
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
        Assert.InRange(PlayerPrefs.GetFloat("RecordPlayTime"), 1.2f, 1.5f);
        int sounds = Printed.Split("sound: ").Length;
        Run("wait 2");
        Assert.True(Printed.Split("sound: ").Length > sounds + 3);
    }
}

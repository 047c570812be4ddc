// The game's scene, built in code as the engine would load it, and the asset loader for the cube
// prefabs and their pop effects. Art is a blank placeholder: images have no texture.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Scene
{
    const string LikeURL = "http://studio.example/like";
    const string RateURL = "http://studio.example/rate";
    /// <summary>
    /// Root creates every root inactive and records here the ones that should start active. All of
    /// them are switched on together at the end of Build, after every field has been wired.
    /// </summary>
    static readonly List<GameObject> activeAtLoad = new List<GameObject>();

    // "amazon" makes the Amazon build; "ClearPlayerPrefs" and "ActivateFinishCheat" tick those switches of Game;
    // WIDTHxHEIGHT sets the screen size, 1280x800 without it.
    public static void Build(params string[] args)
    {
        // Engine.Reset empties only the engine's own lists, so this list is cleared separately to
        // let Build run again for a new scene.
        Engine.Reset();
        activeAtLoad.Clear();
        // The first argument that is entirely WIDTHxHEIGHT wins: "800x480" gives an 800 by 480
        // screen, and any other argument is ignored here.
        var size = args.Select(a => Regex.Match(a, @"^(\d+)x(\d+)$")).FirstOrDefault(m => m.Success);
        Screen.width = size == null ? 1280 : int.Parse(size.Groups[1].Value);
        Screen.height = size == null ? 800 : int.Parse(size.Groups[2].Value);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        // The loader is installed before any component exists, so any Resources.Load call made
        // from the game's scripts goes to LoadAsset.
        Resources.Loader = LoadAsset;

        var app = Root("App").AddComponent<App>();
        app.AndroidPlatform = args.Contains("amazon") ? App.androidPlatform.Amazon : App.androidPlatform.GooglePlay;
        app.Orientation = App.orientation.Landscape_Left;

        var game = Root("Game").AddComponent<Game>();
        game.ClearPlayerPrefs = args.Contains("ClearPlayerPrefs");
        game.ActivateFinishCheat = args.Contains("ActivateFinishCheat");
        // A single Material is both the render skybox and the game's SkyBoxMaterial, so the game
        // can switch the skybox back on with the same material.
        game.SkyBoxMaterial = RenderSettings.skybox = new Material("SkyBox");
        game.AchievementsInfo = new AchievementsList();

        var cameraRoot = Root("CameraRoot");
        cameraRoot.AddComponent<CameraRoot>();
        var camera = Child("Main Camera", cameraRoot, 0, 0, -12);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var ui = Root("UI").AddComponent<UI>();

        // The SoundManager root is not recorded in activeAtLoad, so it starts inactive; LogoScreen
        // is handed its transform through SoundManagerRoot.
        var sound = Root("SoundManager", false);
        var soundManager = sound.AddComponent<SoundManager>();
        var sounds = sound.AddComponent<GameSounds>();
        soundManager.BgMusicAudioSource = sound.AddComponent<AudioSource>();
        soundManager.SoundFxAudioSource = sound.AddComponent<AudioSource>();
        sounds.BgMusic_SplashScreen = new AudioClip("BgMusic_SplashScreen", 60);
        sounds.BgMusic01 = new AudioClip("BgMusic01", 60);
        sounds.BgMusic02 = new AudioClip("BgMusic02", 60);
        sounds.BgMusic03 = new AudioClip("BgMusic03", 60);
        sounds.BgMusic04 = new AudioClip("BgMusic04", 60);
        sounds.Mismatch01 = new AudioClip("Mismatch01", 0.5f);
        // There is one sound set per base cube, each with three clips named after the cube and the
        // sound: cube 1 gets Cube001Sound1, Cube001Sound2 and Cube001Sound3.
        sounds.CubeSounds = Enumerable.Range(1, Game.NUM_BASE_CUBES).Select(c => new CubeSoundsSet
        {
            Sound = Enumerable.Range(1, 3).Select(s => new AudioClip($"Cube{c:000}Sound{s}", 0.5f)).ToArray()
        }).ToArray();

        var hud = Root("HUD");
        var hudList = ui.HUD = new HUDList();
        int line = 0;
        // One text is made for each GUIText field of HUDList, in the order GetFields returns them,
        // stacked down from y 0.96 in steps of 0.04; the fourth field, for example, sits at 0.84.
        foreach (var field in typeof(HUDList).GetFields().Where(f => f.FieldType == typeof(GUIText)))
        {
            bool value = field.Name.EndsWith("Val");
            // Value fields (names ending in Val) start at "0", except the multiplier, which starts
            // at "1". Captions drop "Label" and are split into words, so a field named
            // SomeThingLabel shows "Some Thing"; CurrentMultiplierX shows just "x".
            string caption = field.Name == "CurrentMultiplierX" ? "x" : Words(field.Name.Replace("Label", ""));
            var text = Text(hud, field.Name, 0.02f, 0.96f - 0.04f * line++, value ? (field.Name == "CurrentMultiplierVal" ? "1" : "0") : caption);
            if (!value) text.gameObject.AddComponent<AutoSizeGUIText>();
            // Every HUD text starts hidden under an active HUD root.
            text.gameObject.SetActive(false);
            field.SetValue(hudList, text);
        }
        // The pause and reset-camera buttons are captionless icons with their own pixel sizes.
        // HUDButton puts all four HUD buttons at x 0.9, so only their y values differ.
        hudList.PauseButton = HUDButton<PauseButton>(hud, "PauseButton", 0.9f, null, 65, 78);
        hudList.ResetCameraButton = HUDButton<ResetCameraButton>(hud, "ResetCameraButton", 0.77f, null, 78, 78);
        hudList.HUDRestartButton = HUDButton<HUDRestartButton>(hud, "HUDRestartButton", 0.12f, "Restart");
        hudList.HUDStartNewButton = HUDButton<HUDStartNewButton>(hud, "HUDStartNewButton", 0.06f, "Start new");
        Text(hud, "TimeInfo", 0.3f, 0.04f, "").gameObject.AddComponent<ShowTimeInfo>();

        var logo = Root("LogoScreen", true, 0.5f, 0.5f);
        var logoScreen = logo.AddComponent<LogoScreen>();
        // The four logo parts are spread across the centre from x -0.3 to 0.3. Their colour has
        // alpha 0, so they start fully transparent.
        foreach (var (part, x) in new[] { ("The", -0.3f), ("Weldelin", -0.1f), ("Company", 0.1f), ("TM", 0.3f) })
            Image(Child(part, logo, x, 0), 200, 60).color = new Color(0.5f, 0.5f, 0.5f, 0);
        // Each LogoScreen field of type Transform or GUITexture is filled from the direct child
        // with the same name; fields with no matching child are left unchanged.
        Bind(logoScreen, logo.transform.FindChild);

        // Each screen is an inactive root at the screen's centre with z 1. The order of this list
        // matters: the first six are ordinary screens, and the loop further down treats the rest
        // as end screens.
        var screens = new[] { "SplashScreen", "ModesScreen", "SettingsScreen", "CreditsScreen", "ControlsScreen", "PauseScreen",
            "NewRecordTimeAndScoreScreen", "NewRecordTimeScreen", "NewRecordScoreScreen", "PuzzleModeWonScreen",
            "CubeAttackModeOverScreen", "StationaryCameraModeWonScreen", "TimedModeNewRecordScreen", "TimedModeOverScreen" }
            .ToDictionary(name => name, name => Root(name, false, 0.5f, 0.5f, 1));
        // Game modes are inactive roots at the origin, and each one gets its own mode component
        // below.
        var modes = new[] { "PuzzleMode", "CubeAttackMode", "StationaryCameraMode", "OneMinuteMode", "FiveMinutesMode", "TenMinutesMode" }
            .ToDictionary(name => name, name => Root(name, false));
        modes["PuzzleMode"].AddComponent<PuzzleMode>();
        modes["CubeAttackMode"].AddComponent<CubeAttackMode>();
        modes["StationaryCameraMode"].AddComponent<StationaryCameraMode>();
        modes["OneMinuteMode"].AddComponent<OneMinuteMode>();
        modes["FiveMinutesMode"].AddComponent<FiveMinutesMode>();
        modes["TenMinutesMode"].AddComponent<TenMinutesMode>();
        game.GameModes = new GameModesList();
        // Names with no matching mode root give null, so Bind skips those fields.
        Bind(game.GameModes, name => modes.TryGetValue(name, out var mode) ? mode.transform : null);
        ui.Screens = new ScreensList();
        Bind(ui.Screens, name => screens.TryGetValue(name, out var screen) ? screen.transform : null);
        logoScreen.SoundManagerRoot = sound.transform;
        logoScreen.SplashScreenRoot = screens["SplashScreen"].transform;

        var splash = screens["SplashScreen"];
        var splashScreen = splash.AddComponent<SplashScreen>();
        Image(Child("GameLogo", splash, 0, Row(0)), 240, 36);
        Button<ScreenSwitchImgButton>(splash, "PlayButton", Row(1)).ScreenToTurnOn = screens["ModesScreen"].transform;
        Button<LeaderboardsButton>(splash, "LeaderboardsButton", Row(2));
        Button<ImgRateButton>(splash, "RateButton", Row(3)).AppPageURL = RateURL;
        Button<LikeButton>(splash, "LikeButton", Row(4)).LikePageURL = LikeURL;
        Button<ScreenSwitchImgButton>(splash, "SettingsButton", Row(5)).ScreenToTurnOn = screens["SettingsScreen"].transform;
        Button<ScreenSwitchImgButton>(splash, "CreditsButton", Row(6)).ScreenToTurnOn = screens["CreditsScreen"].transform;
        Button<QuitButton>(splash, "QuitButton", Row(7));
        Text(splash, "CopyrightNotice", 0, Row(8), "(c) studio.example");
        var msgBox = Child("MsgBox", splash, 100, -0.41f, 1);
        Image(msgBox, 320, 80);
        msgBox.AddComponent<MsgBox>().DefaultImage = new Texture2D("DefaultImage");
        Bind(splashScreen, splash.transform.FindChild);
        splashScreen.SoundManagerRoot = sound.transform;

        var modesScreen = screens["ModesScreen"];
        // PuzzleMode, first in the list of modes, gets an image button; Skip(1) gives each later
        // mode a text button in rows 1 to 5, and Back goes in row 6.
        Button<PlayButton>(modesScreen, "PuzzleModeButton", Row(0)).GameModeToTurnOn = modes["PuzzleMode"].transform;
        int row = 1;
        foreach (var mode in modes.Keys.Skip(1))
            Button<TextPlayButton>(modesScreen, mode + "Button", Row(row++), Words(mode)).GameModeToTurnOn = modes[mode].transform;
        Button<ScreenSwitchButton>(modesScreen, "Back", Row(row)).ScreenToTurnOn = splash.transform;

        var settings = screens["SettingsScreen"];
        var settingsScreen = settings.AddComponent<SettingsScreen>();
        Pair<WeldelinCompanyMsgsOnOffButton>(settings, "TurnWeldelinCompanyMsgOnBtn", "TurnWeldelinCompanyMsgOffBtn", Row(0), "company messages");
        Pair<TimersOnOffButton>(settings, "TurnTimerOnBtn", "TurnTimerOffBtn", Row(1), "timers");
        Pair<SkyBoxOnOffButton>(settings, "TurnSkyBoxOnBtn", "TurnSkyBoxOffBtn", Row(2), "sky box");
        Pair<LeaderboardsOnOffButton>(settings, "TurnLeaderboardsOnBtn", "TurnLeaderboardsOffBtn", Row(3), "leaderboard login");
        // The volume rows are built inside the initializer, so their buttons exist before the
        // knobs are placed on the same rows 4 and 5.
        ui.Buttons = new ButtonsList
        {
            ControlsScreen = new ControlsScreenButtonsList(),
            MusicVolumeButtons = VolumeRow<MusicVolumeButton>(settings, "Music", Row(4)),
            SoundFxVolumeButtons = VolumeRow<SoundFXVolumeButton>(settings, "SoundFX", Row(5)),
        };
        ui.MusicVolumeKnob = Knob(settings, "MusicVolumeKnob", Row(4));
        ui.SoundFXVolumeKnob = Knob(settings, "SoundFXVolumeKnob", Row(5));
        Button<ResetLocalRecordsButton>(settings, "ResetLocalRecordsButton", Row(6), "Reset local records");
        Button<ScreenSwitchTextButton>(settings, "Controls", Row(7), "Controls").ScreenToTurnOn = screens["ControlsScreen"].transform;
        Button<ScreenSwitchButton>(settings, "Back", Row(8)).ScreenToTurnOn = splash.transform;
        Bind(settingsScreen, settings.transform.FindChild);

        var credits = screens["CreditsScreen"];
        Text(credits, "Credits", 0, Row(0), "A cube-matching game by studio.example");
        Button<TextLikeButton>(credits, "TextLikeButton", Row(1), "Like").LikePageURL = LikeURL;
        Button<TextRateButton>(credits, "TextRateButton", Row(2), "Rate").AppPageURL = RateURL;
        Button<TextLeaderboardsButton>(credits, "TextLeaderboardsButton", Row(3), "Leaderboards");
        Button<ReturnToPreviousScreenButton>(credits, "Back", Row(4), "Back");

        var controls = screens["ControlsScreen"];
        controls.AddComponent<ControlsScreen>();
        Text(controls, "Controls", 0, Row(0), "Click two cubes of one kind to clear them. Drag to turn the block.");
        Button<ReturnToPreviousScreenButton>(controls, "BackButton", Row(1), "Back");
        Button<ControlsScreenPlayButton>(controls, "PlayButton", Row(2), "Play");
        Pair<DoOrDoNotShowControlsAtGameStartButton>(controls, "ShowControlsAtGameStartBtn", "DoNotShowControlsAtGameStartBtn", Row(3), "the controls at game start");
        Bind(ui.Buttons.ControlsScreen, controls.transform.FindChild);

        var pause = screens["PauseScreen"];
        Button<ResumeButton>(pause, "ResumeButton", Row(0));
        Button<TextResumeButton>(pause, "TextResumeButton", Row(1), "Resume");
        Button<TextRestartButton>(pause, "TextRestartButton", Row(2), "Restart");
        Button<TextStartNewButton>(pause, "TextStartNewButton", Row(3), "Start new");
        Button<TextStopButton>(pause, "TextStopButton", Row(4), "Stop");
        Button<ScreenSwitchTextButton>(pause, "Controls", Row(5), "Controls").ScreenToTurnOn = controls.transform;
        Button<TextQuitButton>(pause, "TextQuitButton", Row(6), "Quit");

        // Skip(6) passes over the six ordinary screens. Each end screen gets a title taken from
        // its name, so "PuzzleModeWonScreen" shows "Puzzle Mode Won".
        foreach (var end in screens.Keys.Skip(6))
        {
            var screen = screens[end];
            Text(screen, "Title", 0, Row(0), Words(end.Replace("Screen", "")));
            Button<RestartButton>(screen, "RestartButton", Row(1));
            Button<StartNewButton>(screen, "StartNewButton", Row(2));
            Button<StopButton>(screen, "StopButton", Row(3));
            Button<TurnOffScreenAndUnpauseButton>(screen, "Close", Row(4), "Close");
            // The tweet buttons stack below Close starting at row 5. NewRecordTimeAndScoreScreen
            // gets two, time at row 5 and score at row 6; every other end screen gets at most one.
            row = 5;
            if (end == "NewRecordTimeAndScoreScreen" || end == "NewRecordTimeScreen")
                Button<TweetRecordTimeButton>(screen, "TweetRecordTimeButton", Row(row++), "Tweet the record time");
            if (end == "NewRecordTimeAndScoreScreen" || end == "NewRecordScoreScreen" || end == "TimedModeNewRecordScreen")
                Button<TweetRecordScoreButton>(screen, "TweetRecordScoreButton", Row(row++), "Tweet the record");
            if (end == "PuzzleModeWonScreen" || end == "StationaryCameraModeWonScreen" || end == "TimedModeOverScreen")
                Button<TweetWonButton>(screen, "TweetWonButton", Row(row), "Tweet it");
        }

        // Roots are activated only here, after the whole scene is wired, in the order they were
        // created.
        foreach (var root in activeAtLoad) root.SetActive(true);
    }

    // A path ending in Cubes/CubeNNN gives that cube's prefab; one ending in Particles/CubeNNN its pop effect.
    static UnityEngine.Object LoadAsset(string path)
    {
        // Only paths ending in Cubes/CubeNNN or Particles/CubeNNN with exactly three digits give
        // an object; any other path gives null. "Particles/Cube007" gives a bare object named
        // Cube007 with no components.
        var match = Regex.Match(path, @"(Cubes|Particles)/Cube(\d{3})$");
        if (!match.Success) return null;
        var prefab = new GameObject("Cube" + match.Groups[2].Value);
        if (match.Groups[1].Value == "Cubes")
        {
            var geom = Child("Geom", prefab, 0, 0);
            geom.AddComponent<Renderer>();
            var cube = prefab.AddComponent<Cube>();
            // Types count from 0, so Cube001 is type 0 and Cube007 is type 6.
            cube.CubeTypeNum = int.Parse(match.Groups[2].Value) - 1;
            cube.Geom = geom.transform;
            prefab.AddComponent<Collider>();
        }
        return prefab;
    }

    /// <summary>
    /// Rows run down from 0.4 in steps of 0.08 of the screen: Row(0) is 0.4, Row(5) is 0 and Row(8)
    /// is -0.24.
    /// </summary>
    static float Row(int row) => 0.4f - 0.08f * row;

    /// <summary>
    /// A space goes before each capital that follows a lowercase letter: "CubeAttackMode" becomes
    /// "Cube Attack Mode". Runs of capitals are not split.
    /// </summary>
    static string Words(string name) => Regex.Replace(name, "(?<=[a-z])([A-Z])", " $1");

    static GameObject Root(string name, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        root.transform.localPosition = new Vector3(x, y, z);
        if (active) activeAtLoad.Add(root);
        return root;
    }

    static GameObject Child(string name, GameObject parent, float x, float y, float z = 0)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y, z);
        return child;
    }

    static GUITexture Image(GameObject go, float width, float height)
    {
        var image = go.AddComponent<GUITexture>();
        // The inset centres the image on the object's position: 240 by 36 gives the rect (-120,
        // -18, 240, 36).
        image.pixelInset = new Rect(-width / 2, -height / 2, width, height);
        return image;
    }

    static GUIText Text(GameObject parent, string name, float x, float y, string text)
    {
        var guiText = Child(name, parent, x, y).AddComponent<GUIText>();
        guiText.text = text;
        return guiText;
    }

    // An image button; a ButtonBase button also has a bg image behind it, a text button a text child.
    static T Button<T>(GameObject parent, string name, float y, string caption = null, float x = 0, float width = 240, float height = 36)
        where T : MonoBehaviour, new()
    {
        var go = Child(name, parent, x, y);
        Image(go, width, height);
        // The bg image has a lower z than the button, so Engine.MouseOver, which picks the highest
        // z under the mouse, chooses the button's own image over its bg.
        if (typeof(ButtonBase).IsAssignableFrom(typeof(T))) Image(Child("bg", go, 0, 0, -0.01f), width, height);
        if (caption != null) Text(go, "text", 0, 0, caption).gameObject.AddComponent<AutoSizeGUIText>();
        return go.AddComponent<T>();
    }

    static GUITexture HUDButton<T>(GameObject hud, string name, float y, string caption, float width = 240, float height = 36)
        where T : MonoBehaviour, new()
    {
        // Every HUD button is placed at x 0.9 and starts hidden. The GUITexture is returned
        // because HUDList holds the images, not the button components.
        var button = Button<T>(hud, name, y, caption, 0.9f, width, height).gameObject;
        button.SetActive(false);
        return button.GetComponent<GUITexture>();
    }

    // Two buttons in one place that swap with each other; the "off" one is shown at load.
    static void Pair<T>(GameObject parent, string onName, string offName, float y, string what) where T : SwapTextButtonBase, new()
    {
        // Both buttons share one place. Each points to the other so that a click can swap them,
        // and the "on" button is hidden, so the "off" button is the one shown at load.
        var on = Button<T>(parent, onName, y, "Turn on " + what);
        var off = Button<T>(parent, offName, y, "Turn off " + what);
        on.ButtonToSwapWith = off.transform;
        off.ButtonToSwapWith = on.transform;
        on.gameObject.SetActive(false);
    }

    static VolumeButtonsList VolumeRow<T>(GameObject parent, string name, float y) where T : VolumeButtonBase, new()
    {
        Text(parent, name + "VolumeLabel", -0.32f, y, name + " volume");
        var buttons = new VolumeButtonsList();
        // Eleven buttons set volumes from 0 to 1 in steps of 0.1, spaced 0.04 apart around the
        // centre: i = 7 gives x 0.08, volume 0.7 and field Button07.
        for (int i = 0; i <= 10; i++)
        {
            var button = Button<T>(parent, $"{name}VolumeButton{i:00}", y, null, (i - 5) * 0.04f, 36, 36);
            button.Volume = i / 10f;
            // GetField looks up Button00 to Button10 by name; if one is missing it returns null,
            // and SetValue then throws.
            typeof(VolumeButtonsList).GetField($"Button{i:00}").SetValue(buttons, button.transform);
        }
        return buttons;
    }

    static Transform Knob(GameObject settings, string name, float y)
    {
        var knob = Child(name, settings, 0, y, -0.5f);
        Image(knob, 20, 44);
        return knob.transform;
    }

    // Sets each Transform or GUITexture field of target to the object of the field's name.
    static void Bind(object target, Func<string, Transform> find)
    {
        // Fields of any type other than Transform or GUITexture are ignored, even when an object
        // of that name exists.
        foreach (var field in target.GetType().GetFields())
        {
            var found = find(field.Name);
            if (found == null) continue;
            if (field.FieldType == typeof(Transform)) field.SetValue(target, found);
            else if (field.FieldType == typeof(GUITexture)) field.SetValue(target, found.GetComponent<GUITexture>());
        }
    }
}

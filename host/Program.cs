// The start: builds the scene, then plays the mouse, touchscreen and tilt sensor from typed commands
// (one a line on standard input) and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Settings are loaded before the scene is built and before any frame runs, so every
        // PlayerPrefs read by the game's scripts comes from this file; PlayerPrefs.Save creates
        // the folder the first time a value is written.
        PlayerPrefs.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cube-matching-game", "PlayerPrefs.txt"));
        Scene.Build(args);
        // Input is read until it ends or a script calls Application.Quit; a quit during a
        // command's frames also ends those frames early (see Frames).
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Commands.Run(line);
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0 || word[0].StartsWith("#")) return;
        // Each word after the command becomes a number, or NaN if it does not parse, so
        // numbers(count) rejects a wrong count and any non-number: "click 10 x" gives [10, NaN],
        // matches no command and is echoed as "? click 10 x".
        var n = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).ToArray();
        bool numbers(int count) => n.Length == count && !n.Any(float.IsNaN);
        // Seconds become 60 frames each and are rounded: "wait 0.5" runs 30 frames, "wait 0.01"
        // runs 1 frame and "wait 0" runs none.
        if (word[0] == "wait" && numbers(1))
            Frames((int)Math.Round(n[0] * 60));
        else if (word[0] == "click" && numbers(2))
        {
            MoveMouse(n[0], n[1]);
            // The button is held for one frame and released for the next, so GetMouseButtonDown
            // and then GetMouseButtonUp are each true on exactly one frame, both at the point
            // MouseOver has already found.
            Input.mouseButtonHeld = true;
            Frames(1);
            Input.mouseButtonHeld = false;
            Frames(1);
        }
        else if (word[0] == "drag" && numbers(4))
        {
            MoveMouse(n[0], n[1]);
            Input.mouseButtonHeld = true;
            Frames(1);
            // The pointer moves in ten equal steps, one per frame, while the button is held: "drag
            // 0 0 100 50" passes (10,5), (20,10) and so on to (100,50), where the button is
            // released.
            for (int i = 1; i <= 10; i++)
            {
                Input.mousePosition = new Vector3(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10, 0);
                Frames(1);
            }
            Input.mouseButtonHeld = false;
            Frames(1);
        }
        else if (word[0] == "tap" && numbers(2))
        {
            // Touch is a struct, so the phase change only reaches the game once the array is
            // assigned again. The touch is Began on one frame and Ended on the next, and then it
            // is removed so later frames see no touches.
            var touch = new Touch { position = new Vector2(n[0], n[1]), phase = TouchPhase.Began, tapCount = 1 };
            Input.touches = new[] { touch };
            Frames(1);
            touch.phase = TouchPhase.Ended;
            Input.touches = new[] { touch };
            Frames(1);
            Input.touches = new Touch[0];
        }
        else if (word[0] == "key" && n.Length == 0)
        {
            // The key counts as pressed for one frame, which makes Input.anyKeyDown true for that
            // frame only.
            Input.keyPressed = true;
            Frames(1);
            Input.keyPressed = false;
        }
        else if (word[0] == "turn" && word.Length == 2 && Enum.TryParse<DeviceOrientation>(word[1], out var orientation))
            Input.deviceOrientation = orientation;
        else if (word[0] == "screen" && n.Length == 0)
            foreach (var shown in Listing()) Engine.Output.WriteLine(shown);
        else
            Engine.Output.WriteLine("? " + line);
    }

    // The mouse arrives at a point on a frame of its own before a button goes down there.
    static void MoveMouse(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.quitRequested; i++) Engine.Step();
    }

    // The frame, then each active image, each active text and each cube that the camera sees.
    public static IEnumerable<string> Listing()
    {
        var camera = Camera.main;
        yield return FormattableString.Invariant($"screen {Screen.width}x{Screen.height} {Screen.orientation} skybox {RenderSettings.skybox?.name ?? "-"} timeScale {Time.timeScale}");
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy).ToArray())
        {
            var p = go.transform.position;
            var image = go.GetComponent<GUITexture>();
            if (image != null)
            {
                var r = image.pixelInset;
                yield return FormattableString.Invariant($"image {PathOf(go)} {p.x * Screen.width + r.x:0},{p.y * Screen.height + r.y:0} {r.width:0}x{r.height:0} alpha {image.color.a:0.##} texture {image.texture?.name ?? "-"}");
            }
            var text = go.GetComponent<GUIText>();
            if (text != null)
                yield return FormattableString.Invariant($"text {PathOf(go)} {p.x * Screen.width:0},{p.y * Screen.height:0} size {text.fontSize} \"{text.text?.Replace("\n", "\\n")}\"");
            var cube = go.GetComponent<Cube>();
            if (cube != null && camera != null && go.GetComponent<Collider>().enabled)
            {
                var point = camera.WorldToScreenPoint(p);
                // A cube is listed only if the ray through its own screen point hits it first
                // within 100 units, so cubes hidden behind others are left out.
                if (Physics.Raycast(camera.ScreenPointToRay(point), out var hit, 100) && hit.collider.gameObject == go)
                    yield return FormattableString.Invariant($"cube {go.name} type {cube.CubeTypeNum} at {point.x:0},{point.y:0}");
            }
        }
    }

    /// <summary>
    /// Parent names are joined with '/' from the root down, for example "SplashScreen/PlayButton".
    /// </summary>
    public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
}

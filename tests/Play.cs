using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scene as the host builds it, with the host's commands, from an empty settings store.
// What the stand-ins print is kept; web downloads go to a local server standing in for the web.
public abstract class Play
{
    protected static readonly Dictionary<string, byte[]> Web = new Dictionary<string, byte[]>();
    protected readonly StringWriter printed = new StringWriter();

    static Play()
    {
        var listener = new HttpListener();
        int port = 39000 + Environment.ProcessId % 1000;
        listener.Prefixes.Add($"http://*:{port}/");
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        new System.Threading.Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                lock (Web)
                {
                    if (Web.TryGetValue(context.Request.Url.AbsolutePath.Split('/').Last(), out var body))
                        context.Response.OutputStream.Write(body);
                    else context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    protected Play()
    {
        lock (Web) Web.Clear();
        PlayerPrefs.Open(null);
        Start();
    }

    // A new run of the game: the scene is built again; settings stay in the store.
    protected void Start(params string[] args)
    {
        Engine.Output = printed;
        Scene.Build(args);
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    protected string[] Screen => Commands.Listing().ToArray();
    protected string Line(string path) => Screen.FirstOrDefault(l => l.Split(' ')[1] == path);
    protected bool Shows(string path) => Line(path) != null;
    protected string Text(string path) => Line(path).Split('"')[1];
    protected string Printed => printed.ToString();

    protected string Centre(string path)
    {
        var w = Line(path).Split(' ');
        var at = w[2].Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        var size = w[3].Split('x').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        return FormattableString.Invariant($"{at[0] + size[0] / 2} {at[1] + size[1] / 2}");
    }

    protected void Click(string path) => Run("click " + Centre(path));
    protected void Tap(string path) => Run("tap " + Centre(path));
    protected void Menu() => Run("wait 6");

    // From the menu into a mode; past the controls screen, if it shows, into play.
    protected void StartMode(string button)
    {
        if (!Shows("SplashScreen/PlayButton")) Menu();
        Click("SplashScreen/PlayButton");
        Run("wait 0.5");
        Click("ModesScreen/" + button);
        Run("wait 4");
        if (Shows("ControlsScreen/PlayButton")) Click("ControlsScreen/PlayButton");
        Run("wait 0.2");
    }

    // The cubes the camera sees: name, type and screen point.
    protected (string name, string type, string at)[] Cubes =>
        Screen.Where(l => l.StartsWith("cube ")).Select(l => l.Split(' ')).Select(w => (w[1], w[3], w[5].Replace(',', ' '))).ToArray();

    // Two seen cubes of one type; the block is turned by drags until there are.
    protected string[] PairOfOneType()
    {
        for (int turn = 0; ; turn++)
        {
            var pair = Cubes.GroupBy(c => c.type).FirstOrDefault(g => g.Count() > 1);
            if (pair != null || turn == 20) return pair.Take(2).Select(c => c.at).ToArray();
            Run("drag 100 100 160 130");
        }
    }

    protected void Match()
    {
        var pair = PairOfOneType();
        Run("click " + pair[0], "click " + pair[1]);
    }

    protected GameObject Find(string path) => Engine.Objects.First(o => o.activeInHierarchy && Commands.PathOf(o) == path);

    protected void OpenSettings()
    {
        Menu();
        Click("SplashScreen/SettingsButton");
        Run("wait 0.2");
    }

    // Downloads take real time, so frames go on until the message box has its image.
    protected void WaitForMessageBox()
    {
        for (int i = 0; i < 100 && Line("SplashScreen/MsgBox").EndsWith("texture -"); i++)
        {
            System.Threading.Thread.Sleep(20);
            Run("wait 0.05");
        }
    }

    protected void FinishWithCheat()
    {
        Game.Instance.ActivateFinishCheat = true;
        Run("wait 0.1");
    }
}

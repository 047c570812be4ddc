// Stand-in for the store's game-services plug-in (sign-in and leaderboards), not the service itself:
// Init makes it ready at once; submitted scores are kept in memory and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AGSClient
{
    static bool ready;
    public static event Action ServiceReadyEvent;
    public static event Action<string> ServiceNotReadyEvent;

    public static void Init(bool isSandboxEnabled, bool isLocalDataEnabled, bool isWhispersyncEnabled)
    {
        ready = true;
        ServiceReadyEvent?.Invoke();
    }

    public static bool IsServiceReady() => ready;
}

public static class AGSLeaderboardsClient
{
    static readonly List<string> scores = new List<string>();

    public static void SubmitScore(string leaderboardId, long score)
    {
        scores.Add(leaderboardId + " " + score);
        Engine.Output.WriteLine("leaderboard: " + leaderboardId + " " + score);
    }

    public static void ShowLeaderboardsOverlay()
    {
        Engine.Output.WriteLine("leaderboards overlay: " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores)));
    }
}

// Stand-in for Game Center (GameCenterManager), the leaderboard and sign-in service: nobody is signed in here, so it
// is not initialized; only a test's own call sets IsInitialized.
using System;

public static class GameCenterManager
{
    public static bool IsInitialized { get; internal set; }

    public static void ShowLeaderboard(string leaderboardId) => Console.WriteLine("Game Center: leaderboard " + leaderboardId + " shown");
}

// Stand-in for the Heyzap SDK (leaderboards): each call prints itself with its values.
using UnityEngine;

public static class HeyzapLib
{
    public static void setFlags(int flags) => Debug.Log("Heyzap setFlags " + flags);

    public static void load() => Debug.Log("Heyzap load");

    public static void submitScore(string score, string displayScore, string leaderboardId) =>
        Debug.Log("Heyzap submitScore " + score + " \"" + displayScore + "\" " + leaderboardId);

    public static void showLeaderboards() => Debug.Log("Heyzap showLeaderboards");

    public static void showLeaderboards(string leaderboardId) => Debug.Log("Heyzap showLeaderboards " + leaderboardId);
}

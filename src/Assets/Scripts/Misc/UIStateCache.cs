/*
 * Static fields keep menu and event-screen state between scenes. Reset zeroes both indices and
 * clears the leaderboard and replay-return flags, but leaves SpawnInMainMenuEventList unchanged.
 */
using UnityEngine;

public class UIStateCache : MonoBehaviour
{
    public static int EventScreenModeIndex;
    public static int EventScreenEventIndex;
    public static bool EventScreenInLeaderboards;
    public static bool ReturnToMainMenuLeaderboardsAfterReplay;
    public static bool ReturnToPregameLeaderboardsAfterReplay;
    public static bool SpawnInMainMenuEventList;

    public static void Reset()
    {
        EventScreenModeIndex = 0;
        EventScreenEventIndex = 0;
        EventScreenInLeaderboards = false;
        ReturnToMainMenuLeaderboardsAfterReplay = false;
        ReturnToPregameLeaderboardsAfterReplay = false;
    }
}

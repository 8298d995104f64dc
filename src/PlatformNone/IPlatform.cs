// What the game asks of a platform (save game, stats, achievements, leaderboards, replays),
// through Platform.Get(). PlatformNone and PlatformGOG implement it.
public interface IPlatform
{
    void DeleteSave();
    void DownloadReplayForLeaderboardEntry(Leaderboard boardID, LeaderboardTypes.LeaderboardEntry entry, LeaderboardReplayDownloaded onFetch, PlatformAPIFailed onFail);
    void GetBestReplayForLeaderboard(Leaderboard boardID, LeaderboardTypes.GhostCarFilterType type, LeaderboardReplayDownloadedForFilter onFetch, PlatformAPIFailed onFail);
    float GetFloat(string key, float defaultValue = 0);
    int GetInt(string key, int defaultValue = 0);
    void GetLeaderboardEntries(Leaderboard board, LeaderboardTypes.LeaderboardFilter leaderboardType, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed);
    void GetNumberOfEntriesInLeaderboard(Leaderboard boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail);
    void GetPlayerRank(Leaderboard boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail);
    string GetString(string key, string defaultValue = "");
    string GetUserPlatformID();
    void IncrementStat(string statID, int valueAdd);
    void IncrementStat(string statID, float valueAdd);
    void Initialize(SystemMessage errorCallback);
    bool IsSaveGameLoaded();
    void LoadLocal();
    void SaveLocal();
    void SetFloat(string key, float value);
    void SetInt(string key, int value);
    void SetPresence(string presence);
    void SetString(string key, string value);
    void Shutdown();
    void SignIn();
    void UnlockAchievement(string achievementID);
    void UploadScore(Leaderboard leaderboard, int score, int[] details, byte[] replayData, PlatformAPISuccessWithResult<bool> onSucccess, PlatformAPIFailed onFail, PlatformAPISuccess onGhostUploaded, PlatformAPIFailed onGhostUploadFailed);
}

// Callbacks of the platform API (IPlatform) and of LeaderboardsConnection

public delegate void SystemMessage(string message);

public delegate void PlatformAPIFailed(string error);

public delegate void PlatformAPISuccess();

public delegate void PlatformAPISuccessWithResult<T>(T result);

public delegate void LeaderboardEntriesFetched(LeaderboardTypes.LeaderboardEntry[] entries, Leaderboard board, LeaderboardTypes.LeaderboardFilter filter);

public delegate void LeaderboardReplayDownloaded(byte[] replayData);

public delegate void LeaderboardReplayDownloadedForFilter(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, byte[] replayData);

// The GOG Galaxy platform behind Platform.Get(). Platform.Create() adds it to a DontDestroyOnLoad object and calls
// Initialize, which adds the GOG parts beside it. Save game: a dictionary kept in
// persistentDataPath/GOG_cloud/SaveGame.dat, PlayerPrefs where a key is not in it. Stats and achievements:
// GOGStatsAndAchievements. Leaderboards: the web leaderboard (LeaderboardsConnection: entries with replays, ghosts,
// ranks) when the player agreed to it and the server answers, the GOG boards (GOGLeaderboards) otherwise; a score
// goes to both. It pumps the Galaxy SDK each frame.
using System.Collections.Generic;
using UnityEngine;
using Galaxy.Api;

public class PlatformGOG : MonoBehaviour, IPlatform
{
    private readonly string GOGSaveDirectory = "GOG_cloud";
    private readonly string CLOUD_SAVE_FILENAME = "SaveGame.dat";
    private readonly string NoServerMessage = "The online leaderboard is not available.";

    private Dictionary<string, object> cloudSaveKeys = new Dictionary<string, object>();
    private bool isSaveLoaded;
    private SystemMessage errorMessage;

    private GOGStatsAndAchievements statsAndAchievements;
    private GOGLeaderboards leaderboards;
    private LeaderboardsConnection connection;

    // GOG entry requests waiting for their reply. The SDK answers them in the order asked, through the
    // GOGLeaderboards listener, which calls LeaderboardSuccessfulRetrieve or LeaderboardFailedRetrieve.
    private class PendingEntriesRequest
    {
        public Leaderboard board;
        public LeaderboardTypes.LeaderboardFilter filter;
        public LeaderboardEntriesFetched onDownloaded;
        public PlatformAPIFailed onFailed;
    }
    private Queue<PendingEntriesRequest> pendingEntriesRequests = new Queue<PendingEntriesRequest>();

    public GOGStatsAndAchievements StatsAndAchievements
    {
        get { return statsAndAchievements; }
    }

    public void Initialize(SystemMessage errorCallback)
    {
        errorMessage = errorCallback;
        LoadLocal();

        statsAndAchievements = gameObject.AddComponent<GOGStatsAndAchievements>();
        leaderboards = gameObject.AddComponent<GOGLeaderboards>();
        connection = gameObject.AddComponent<LeaderboardsConnection>();

        // Find or create the GOG boards and take the replies in at once, so that no request made before the next
        // frame finds a board missing (GOGLeaderboards would drop it without a reply).
        leaderboards.CheckLeaderboards();
        GalaxyInstance.ProcessData();
    }

    void Start()
    {
        // Reach the web leaderboard now if the player agreed to it, rather than at the first request.
        connection.HasLeaderboardConnection();
    }

    void Update()
    {
        GalaxyInstance.ProcessData();
    }

    public bool IsSignedIn()
    {
        return GalaxyInstance.User().SignedIn();
    }

    public string GetUserPlatformID()
    {
        return GalaxyInstance.User().GetGalaxyID().ToString();
    }

    private string GetUserName()
    {
        return GalaxyInstance.Friends().GetFriendPersonaName(GalaxyInstance.User().GetGalaxyID());
    }

    public void SignIn()
    {
        // The Galaxy client signs the user in.
    }

    public void SetPresence(string presence)
    {
    }

    public void Shutdown()
    {
    }

    #region Save game
    private string SaveFilePath()
    {
        string saveCloudPath = System.IO.Path.Combine(Application.persistentDataPath, GOGSaveDirectory);
        if (!System.IO.Directory.Exists(saveCloudPath))
        {
            System.IO.Directory.CreateDirectory(saveCloudPath);
        }
        return System.IO.Path.Combine(saveCloudPath, CLOUD_SAVE_FILENAME);
    }

    public void LoadLocal()
    {
        string saveCloudFilePath = SaveFilePath();
        byte[] fileData = null;
        if (System.IO.File.Exists(saveCloudFilePath))
        {
            fileData = System.IO.File.ReadAllBytes(saveCloudFilePath);
        }

        if (fileData != null && fileData.Length > 0)
        {
            Dictionary<string, object> loadedKeys = SaveGame.ConvertByteArrayToDictionary(fileData);
            if (loadedKeys != null)
            {
                cloudSaveKeys = loadedKeys;
            }
            else
            {
                errorMessage("The save game could not be read.");
            }
        }
        else
        {
            Debug.Log("Save Game does not exist");
        }

        isSaveLoaded = true;
    }

    public void SaveLocal()
    {
        if (cloudSaveKeys.Count > 0)
        {
            byte[] buf = SaveGame.ConvertDictionaryToByteArray(cloudSaveKeys);
            try
            {
                System.IO.File.WriteAllBytes(SaveFilePath(), buf);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Could not save to file. Exception: " + e.Message);
                errorMessage("The game could not be saved.");
            }
        }

        PlayerPrefs.Save();
    }

    public void DeleteSave()
    {
        PlayerPrefs.DeleteAll();
        System.IO.File.Delete(SaveFilePath());
        cloudSaveKeys.Clear();
    }

    public bool IsSaveGameLoaded()
    {
        return isSaveLoaded;
    }

    public int GetInt(string key, int defaultValue = 0)
    {
        object value;
        if (cloudSaveKeys.TryGetValue(key, out value))
        {
            return (int)value;
        }
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public float GetFloat(string key, float defaultValue = 0)
    {
        object value;
        if (cloudSaveKeys.TryGetValue(key, out value))
        {
            return (float)value;
        }
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public string GetString(string key, string defaultValue = "")
    {
        object value;
        if (cloudSaveKeys.TryGetValue(key, out value))
        {
            return (string)value;
        }
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public void SetInt(string key, int value)
    {
        cloudSaveKeys[key] = value;
    }

    public void SetFloat(string key, float value)
    {
        cloudSaveKeys[key] = value;
    }

    public void SetString(string key, string value)
    {
        cloudSaveKeys[key] = value;
    }
    #endregion

    #region Stats and achievements
    public void IncrementStat(string statID, int valueAdd)
    {
        statsAndAchievements.IncrementStat(statID, valueAdd);
    }

    public void IncrementStat(string statID, float valueAdd)
    {
        statsAndAchievements.IncrementStat(statID, valueAdd);
    }

    public void UnlockAchievement(string achievementID)
    {
        statsAndAchievements.UnlockAchievement(achievementID);
    }
    #endregion

    #region Leaderboards
    public void GetLeaderboardEntries(Leaderboard board, LeaderboardTypes.LeaderboardFilter leaderboardType, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed)
    {
        if (!connection.HasLeaderboardConnection())
        {
            GetGOGLeaderboardEntries(board, leaderboardType, onDownloaded, onFailed);
        }
        else if (leaderboardType == LeaderboardTypes.LeaderboardFilter.OnlyMe)
        {
            GetOwnWebLeaderboardEntry(board, onDownloaded, onFailed);
        }
        else
        {
            List<string> friends = null;
            if (leaderboardType == LeaderboardTypes.LeaderboardFilter.Friends)
            {
                // The users a friends board shows: the player and the friends the SDK reports (the SDK calls used
                // here report none).
                friends = new List<string>();
                friends.Add(GetUserPlatformID());
            }
            connection.GetLeaderboard(board.ToString(), onDownloaded, onFailed, LeaderboardsConnection.LeaderboardFilterToLeaderboardConnectionFilter(leaderboardType),
                LeaderboardsConnection.PlatformType.GoG, GetUserPlatformID(), friends);
        }
    }

    // The player's own entry on the web board: the player's rank, then the entry of that rank among those around the player.
    private void GetOwnWebLeaderboardEntry(Leaderboard board, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed)
    {
        string userID = GetUserPlatformID();
        PlatformAPISuccessWithResult<int> onRank = delegate(int rank)
        {
            if (rank <= 0)
            {
                onDownloaded(new LeaderboardTypes.LeaderboardEntry[0], board, LeaderboardTypes.LeaderboardFilter.OnlyMe);
                return;
            }
            LeaderboardEntriesFetched onAroundPlayer = delegate(LeaderboardTypes.LeaderboardEntry[] entries, Leaderboard forBoard, LeaderboardTypes.LeaderboardFilter forFilter)
            {
                onDownloaded(System.Array.FindAll(entries, entry => entry.rank == rank), board, LeaderboardTypes.LeaderboardFilter.OnlyMe);
            };
            connection.GetLeaderboard(board.ToString(), onAroundPlayer, onFailed, LeaderboardsConnection.LeaderboardConnectionFilter.AroundMe,
                LeaderboardsConnection.PlatformType.GoG, userID);
        };
        connection.GetPlayerRank(board.ToString(), onRank, onFailed, userID);
    }

    private void GetGOGLeaderboardEntries(Leaderboard board, LeaderboardTypes.LeaderboardFilter filter, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed)
    {
        PendingEntriesRequest request = new PendingEntriesRequest();
        request.board = board;
        request.filter = filter;
        request.onDownloaded = onDownloaded;
        request.onFailed = onFailed;
        pendingEntriesRequests.Enqueue(request);

        uint rows = (uint)LeaderboardScreenUpdater.NUM_ENTRIES;
        switch (filter)
        {
            case LeaderboardTypes.LeaderboardFilter.Global:
                leaderboards.RequestLeaderboardEntriesGlobal(board, 0, rows - 1);
                break;
            case LeaderboardTypes.LeaderboardFilter.AroundUser:
                leaderboards.RequestLeaderboardEntriesAroundUser(board, rows / 2 - 1, rows / 2, GalaxyInstance.User().GetGalaxyID());
                break;
            case LeaderboardTypes.LeaderboardFilter.Friends:
            case LeaderboardTypes.LeaderboardFilter.OnlyMe:
                // Friends: the player and the friends the SDK reports (the SDK calls used here report none).
                leaderboards.RequestLeaderboardEntriesForUsers(board, new GalaxyID[] { GalaxyInstance.User().GetGalaxyID() });
                break;
        }
    }

    public void LeaderboardSuccessfulRetrieve(LeaderboardTypes.LeaderboardEntry[] entries)
    {
        PendingEntriesRequest request = pendingEntriesRequests.Dequeue();
        request.onDownloaded(entries, request.board, request.filter);
    }

    public void LeaderboardFailedRetrieve(string error)
    {
        PendingEntriesRequest request = pendingEntriesRequests.Dequeue();
        request.onFailed(error);
    }

    public void GetNumberOfEntriesInLeaderboard(Leaderboard boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        if (connection.HasLeaderboardConnection())
        {
            connection.GetLeaderboardCount(boardID.ToString(), numEntries, onFail);
        }
        else
        {
            numEntries((int)leaderboards.GetNumberOfLeaderboardEntries(boardID));
        }
    }

    public void GetPlayerRank(Leaderboard boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        if (connection.HasLeaderboardConnection())
        {
            connection.GetPlayerRank(boardID.ToString(), numEntries, onFail, GetUserPlatformID());
        }
        else
        {
            LeaderboardEntriesFetched onOwnEntry = delegate(LeaderboardTypes.LeaderboardEntry[] entries, Leaderboard forBoard, LeaderboardTypes.LeaderboardFilter forFilter)
            {
                numEntries(entries.Length > 0 ? entries[0].rank : 0);
            };
            GetGOGLeaderboardEntries(boardID, LeaderboardTypes.LeaderboardFilter.OnlyMe, onOwnEntry, onFail);
        }
    }

    public void UploadScore(Leaderboard leaderboard, int score, int[] details, byte[] replayData, PlatformAPISuccessWithResult<bool> onSucccess, PlatformAPIFailed onFail, PlatformAPISuccess onGhostUploaded, PlatformAPIFailed onGhostUploadFailed)
    {
        if (!connection.HasLeaderboardConnection())
        {
            SetGOGScore(leaderboard, score, details, onSucccess, onFail);
            onGhostUploadFailed(NoServerMessage);
            return;
        }

        // The web entry and its replay go first: the rank and best that the callers fetch again on success come
        // from the web board.
        PlatformAPISuccessWithResult<bool> onPosted = delegate(bool replayPosted)
        {
            SetGOGScore(leaderboard, score, details, onSucccess, onFail);
            if (replayPosted)
            {
                onGhostUploaded();
            }
            else
            {
                onGhostUploadFailed("The online leaderboard took no replay of this run.");
            }
        };
        PlatformAPIFailed onPostFailed = delegate(string error)
        {
            SetGOGScore(leaderboard, score, details, onSucccess, onFail);
            onGhostUploadFailed(error);
        };
        connection.PostUserInfo(LeaderboardsConnection.PlatformType.GoG, GetUserPlatformID(), GetUserName());
        connection.PostLeaderboardEntry(leaderboard.ToString(), score, details[0], LeaderboardsConnection.PlatformType.GoG, GetUserPlatformID(), replayData, onPosted, onPostFailed);
    }

    // The score on the GOG board, with the details (the car) one byte each.
    private void SetGOGScore(Leaderboard leaderboard, int score, int[] details, PlatformAPISuccessWithResult<bool> onSuccess, PlatformAPIFailed onFail)
    {
        byte[] scoreDetails = new byte[details.Length];
        for (int i = 0; i < details.Length; i++)
        {
            scoreDetails[i] = (byte)details[i];
        }
        leaderboards.SetLeaderboardScore(leaderboard, score, scoreDetails, new ScoreUpdateListener(onSuccess, onFail));
    }

    // Hears one score upload. GOG keeps the player's best score: it stores this one only if it beats the previous
    // best, and otherwise answers NO_IMPROVEMENT.
    private class ScoreUpdateListener : ILeaderboardScoreUpdateListener
    {
        private PlatformAPISuccessWithResult<bool> onSuccess;
        private PlatformAPIFailed onFail;

        public ScoreUpdateListener(PlatformAPISuccessWithResult<bool> onSuccess, PlatformAPIFailed onFail)
        {
            this.onSuccess = onSuccess;
            this.onFail = onFail;
        }

        public override void OnLeaderboardScoreUpdateSuccess(string name, int score, uint oldRank, uint newRank)
        {
            onSuccess(true);
        }

        public override void OnLeaderboardScoreUpdateFailure(string name, int score, FailureReason failureReason)
        {
            if (failureReason == FailureReason.FAILURE_REASON_NO_IMPROVEMENT)
            {
                onSuccess(false);
            }
            else
            {
                onFail(failureReason.ToString());
            }
        }
    }
    #endregion

    #region Replays
    public void DownloadReplayForLeaderboardEntry(Leaderboard boardID, LeaderboardTypes.LeaderboardEntry entry, LeaderboardReplayDownloaded onFetch, PlatformAPIFailed onFail)
    {
        if (!connection.HasLeaderboardConnection())
        {
            onFail(NoServerMessage);
            return;
        }
        connection.GetReplayData(boardID, LeaderboardTypes.GhostCarFilterType.None, entry.replayInfo, onFetch, onFail);
    }

    public void GetBestReplayForLeaderboard(Leaderboard boardID, LeaderboardTypes.GhostCarFilterType type, LeaderboardReplayDownloadedForFilter onFetch, PlatformAPIFailed onFail)
    {
        if (!connection.HasLeaderboardConnection())
        {
            onFail(NoServerMessage);
            return;
        }
        string userID = null;
        if (type == LeaderboardTypes.GhostCarFilterType.OnlyMe)
        {
            userID = GetUserPlatformID();
        }
        connection.GetReplayData(boardID, type, boardID.ToString().ToLower(), onFetch, onFail, userID);
    }
    #endregion
}

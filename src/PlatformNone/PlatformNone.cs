/*
 * A platform with no online services: leaderboard requests fail at once with "Not available", and
 * stat, presence, sign-in, upload and achievement calls do nothing. Save data lives in a static
 * dictionary that Initialize loads from a file under the persistent data path and SaveLocal writes
 * back, both through SaveGame's XML helpers. Gets look in the dictionary first and fall back to
 * PlayerPrefs. IsSaveLoaded becomes true after LoadLocal, whether or not a file existed.
 */
using System;
using System.Collections.Generic;

public class PlatformNone : UnityEngine.MonoBehaviour, IPlatform
{
    public bool IsSaveLoaded { get; private set; }
    /// <summary>
    /// Static, so all instances share one set of save keys.
    /// </summary>
    private static Dictionary<string, object> cloudSaveKeys = new Dictionary<string, object>();
    private readonly string GOGSaveDirectory = "GOG_cloud";
    private readonly string CLOUD_SAVE_FILENAME = "SaveGame.dat";
    private static string saveCloudPath;
    private static string saveCloudFilePath;
    /// <summary>
    /// Clears PlayerPrefs, the save file and the in-memory keys; IsSaveLoaded keeps its value.
    /// </summary>
    public void DeleteSave()
    {
        UnityEngine.PlayerPrefs.DeleteAll();
        saveCloudPath = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, GOGSaveDirectory);
        saveCloudFilePath = System.IO.Path.Combine(saveCloudPath, CLOUD_SAVE_FILENAME);
        System.IO.File.Delete(saveCloudFilePath);
        cloudSaveKeys.Clear();
    }
    public void DownloadReplayForLeaderboardEntry(Leaderboard boardID, LeaderboardTypes.LeaderboardEntry entry, LeaderboardReplayDownloaded onFetch, PlatformAPIFailed onFail)
    {
        onFail("Not available");
    }
    public void GetBestReplayForLeaderboard(Leaderboard boardID, LeaderboardTypes.GhostCarFilterType type, LeaderboardReplayDownloadedForFilter onFetch, PlatformAPIFailed onFail)
    {
        onFail("Not available");
    }
    /// <summary>
    /// Unboxing needs the exact stored type; a key stored as an int makes this cast throw, which
    /// SaveGame.GetFloat catches before it reads PlayerPrefs.
    /// </summary>
    public float GetFloat(string key, float defaultValue = 0)
    {
        object value;
        if (cloudSaveKeys.TryGetValue(key, out value))
        {
            return (float)value;
        }
        // Keys never set through this platform come from PlayerPrefs or the default.
        return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
    }
    public int GetInt(string key, int defaultValue = 0)
    {
        object value;
        if (cloudSaveKeys.TryGetValue(key, out value))
        {
            return (int)value;
        }
        return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
    }
    public void GetLeaderboardEntries(Leaderboard board, LeaderboardTypes.LeaderboardFilter leaderboardType, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed)
    {
        onFailed("Not available");
    }
    public void GetNumberOfEntriesInLeaderboard(Leaderboard boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        onFail("Not available");
    }
    public void GetPlayerRank(Leaderboard boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        onFail("Not available");
    }
    public string GetString(string key, string defaultValue = "")
    {
        object value;
        if (cloudSaveKeys.TryGetValue(key, out value))
        {
            return (string)value;
        }
        return UnityEngine.PlayerPrefs.GetString(key, defaultValue);
    }
    public string GetUserPlatformID()
    {
        return "you";
    }
    public void IncrementStat(string statID, int valueAdd)
    {
    }
    public void IncrementStat(string statID, float valueAdd)
    {
    }
    public void Initialize(SystemMessage errorCallback)
    {
        LoadLocal();
    }
    public bool IsSaveGameLoaded()
    {
        return IsSaveLoaded;
    }
    /// <summary>
    /// The paths are rebuilt on every call, and the directory is created on first use so a later
    /// SaveLocal can write into it.
    /// </summary>
    public void LoadLocal()
    {
        saveCloudPath = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, GOGSaveDirectory);
        saveCloudFilePath = System.IO.Path.Combine(saveCloudPath, CLOUD_SAVE_FILENAME);

        if (!System.IO.Directory.Exists(saveCloudPath))
        {
            System.IO.Directory.CreateDirectory(saveCloudPath);
        }

        // Null when the file is missing; an empty file is treated the same way.
        byte[] fileData = FileRead(saveCloudFilePath); // Underlying will handle case of no file existing
        if (fileData != null && fileData.Length > 0)
        {
            // If the XML fails to parse, the helper returns null and that replaces the dictionary;
            // the Set methods recreate it on the next write.
            cloudSaveKeys = SaveGame.ConvertByteArrayToDictionary(fileData);
        }
        else
        {
            UnityEngine.Debug.Log("Save Game does not exist");
        }

        // Marked loaded even when no file exists, so a first run counts as a loaded, empty save.
        this.IsSaveLoaded = true;
    }
    public byte[] FileRead(string fileName)
    {
        byte[] buffer = null;
        if (System.IO.File.Exists(fileName))
        {
            // File in save cloud exists
            buffer = System.IO.File.ReadAllBytes(fileName);
        }
        return buffer;
    }
    public void SaveLocal()
    {
        saveCloudPath = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, GOGSaveDirectory);
        saveCloudFilePath = System.IO.Path.Combine(saveCloudPath, CLOUD_SAVE_FILENAME);

        // With no keys nothing is written, leaving any existing file as it is; PlayerPrefs are
        // still flushed.
        if (cloudSaveKeys.Count > 0)
        {
            byte[] buf = SaveGame.ConvertDictionaryToByteArray(cloudSaveKeys);
            LocalFileWrite(saveCloudFilePath, buf);
        }

        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Write failures are logged and not rethrown, so SaveLocal carries on to the PlayerPrefs
    /// flush.
    /// </summary>
    public void LocalFileWrite(string fileName, byte[] buffer)
    {
        try
        {
            System.IO.File.WriteAllBytes(fileName, buffer);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Could not save to file. Exception: " + e.Message);
        }
    }
    public void SetFloat(string key, float value)
    {
        // Recreates the dictionary if a failed load left it null.
        if (cloudSaveKeys == null)
        {
            cloudSaveKeys = new Dictionary<string, object>();
        }
        cloudSaveKeys[key] = value;
    }
    public void SetInt(string key, int value)
    {
        if (cloudSaveKeys == null)
        {
            cloudSaveKeys = new Dictionary<string, object>();
        }
        cloudSaveKeys[key] = value;
    }
    public void SetPresence(string presence)
    {
    }
    public void SetString(string key, string value)
    {
        if (cloudSaveKeys == null)
        {
            cloudSaveKeys = new Dictionary<string, object>();
        }
        cloudSaveKeys[key] = value;
    }
    public void Shutdown()
    {
    }
    public void SignIn()
    {
    }
    public void UnlockAchievement(string achievementID)
    {
    } 
    /// <summary>
    /// Does nothing, and none of the callbacks is invoked.
    /// </summary>
    public void UploadScore(Leaderboard leaderboard, int score, int[] details, byte[] replayData, PlatformAPISuccessWithResult<bool> onSucccess, PlatformAPIFailed onFail, PlatformAPISuccess onGhostUploaded, PlatformAPIFailed onGhostUploadFailed)
    {
    }
}

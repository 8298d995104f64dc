/*
 * Talks to a leaderboard web server over HTTP with UnityWebRequest. Each public Get or Post method
 * starts a coroutine that encodes its arguments as URL path segments or form fields and sends the
 * request. A network error or a status of 400 or above counts as failure; otherwise the JSON reply
 * is parsed, where a "result" of 0 means success, before the supplied callback is called. OnEnable
 * must run first to build the endpoint URLs. The connection and user-info flags are static and
 * shared by every instance, and posting a score can chain into uploading a replay blob when the
 * reply asks for one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;
using System.Security.Cryptography;
using SimpleJSON;

public class LeaderboardsConnection : MonoBehaviour
{
    /// <summary>
    /// These values are the integers sent to the server as platform identifiers, so renumbering
    /// them changes what the server receives.
    /// </summary>
    public enum PlatformType
    {
        Epic = 0,
        GoG = 1,
        Steam = 2,
        None = 3
    }

    /// <summary>
    /// Numeric codes compared against the "result" field of each reply; 0 is success.
    /// </summary>
    public enum LeaderboardResultCode
    {
        Succes = 0,
        Failed = 1
    }

    /// <summary>
    /// Its integer value is sent as the filterID path segment; Count, PlayerRank and NumberOne are
    /// used by the dedicated count, rank and best-entry requests.
    /// </summary>
    public enum LeaderboardConnectionFilter
    {
        Top = 0,
        AroundMe = 1,
        Number = 2,
        Count = 3,
        PlayerRank = 4,
        NumberOne = 5,
        Friends = 6,
    }

    /// <summary>
    /// Sent as the filter segment of replay requests; GetReplayDataInternal picks it from the
    /// ghost-car filter.
    /// </summary>
    public enum ReplayFilter
    {
        Top = 0,
        UniqueID = 1,
        PersonalBest = 2
    }

    /// <summary>
    /// Every case returns the same cast, so the result is just the underlying value, e.g. Steam
    /// gives 2; a value outside the enum is returned unchanged by the final line.
    /// </summary>
    public static int ConvertPlatformType(PlatformType type)
    {
        switch (type)
        {
            case PlatformType.Epic:
            case PlatformType.GoG:
            case PlatformType.Steam:
            case PlatformType.None:
                return (int)type;
        }
        return (int)type;
    }

    /// <summary>
    /// Returns the underlying value, so Succes gives 0, the number each reply's "result" field is
    /// compared with.
    /// </summary>
    public static int ConvertLeaderboardResultCode(LeaderboardResultCode result)
    {
        switch(result)
        {
            case LeaderboardResultCode.Succes:
            case LeaderboardResultCode.Failed:
                return (int)result;
        }
        return (int)result;
    }

    /// <summary>
    /// Returns the underlying value, e.g. PlayerRank gives 4, which becomes the filterID path
    /// segment.
    /// </summary>
    public static int ConvertLeaderboardConnectionFilter(LeaderboardConnectionFilter result)
    {
        switch (result)
        {
            case LeaderboardConnectionFilter.Top:
            case LeaderboardConnectionFilter.AroundMe:
            case LeaderboardConnectionFilter.Number:
            case LeaderboardConnectionFilter.Count:
            case LeaderboardConnectionFilter.PlayerRank:
            case LeaderboardConnectionFilter.NumberOne:
            case LeaderboardConnectionFilter.Friends:
                return (int)result;
        }
        return (int)result;
    }

    /// <summary>
    /// Returns the underlying value, e.g. PersonalBest gives 2.
    /// </summary>
    public static int ConvertReplayFilter(ReplayFilter result)
    {
        switch (result)
        {
            case ReplayFilter.Top:
            case ReplayFilter.UniqueID:
            case ReplayFilter.PersonalBest:
                return (int)result;           
        }
        return (int)result;
    }

    /// <summary>
    /// Maps the UI filter to the server filter: OnlyMe is sent as AroundMe, and any filter not
    /// listed falls back to Number.
    /// </summary>
    public static LeaderboardConnectionFilter LeaderboardFilterToLeaderboardConnectionFilter(LeaderboardTypes.LeaderboardFilter input)
    {
        LeaderboardConnectionFilter result = LeaderboardConnectionFilter.Number;
        switch(input)
        {
            case LeaderboardTypes.LeaderboardFilter.Global: result = LeaderboardConnectionFilter.Top; break;
            case LeaderboardTypes.LeaderboardFilter.AroundUser: result = LeaderboardConnectionFilter.AroundMe; break;
            case LeaderboardTypes.LeaderboardFilter.Friends: result = LeaderboardConnectionFilter.Friends; break;
            case LeaderboardTypes.LeaderboardFilter.OnlyMe: result = LeaderboardConnectionFilter.AroundMe; break;
        }
        return result;
    }

    /// <summary>
    /// Reverse mapping: Number, Count, PlayerRank and NumberOne all come back as OnlyMe, while
    /// OnlyMe sent as AroundMe returns as AroundUser, so OnlyMe does not survive a round trip.
    /// </summary>
    public static LeaderboardTypes.LeaderboardFilter LeaderboardConnectionFilterToLeaderboardFilter(LeaderboardConnectionFilter input)
    {
        LeaderboardTypes.LeaderboardFilter result = LeaderboardTypes.LeaderboardFilter.OnlyMe;
        switch (input)
        {
            case LeaderboardConnectionFilter.Top: result = LeaderboardTypes.LeaderboardFilter.Global; break;
            case LeaderboardConnectionFilter.AroundMe: result = LeaderboardTypes.LeaderboardFilter.AroundUser; break;
            case LeaderboardConnectionFilter.Friends: result = LeaderboardTypes.LeaderboardFilter.Friends; break;
        }
        return result;
    }

    //Behavioral
    private static bool hasInitialized = false;
    /// <summary>
    /// Result of the latest ping; static so every instance sees the same connection state.
    /// </summary>
    private static bool hasLeaderboardConnection = false;
    /// <summary>
    /// Time.time at which the last ping started, used with retryConnectionRate to space retries.
    /// </summary>
    private static float lastConnectionTry = 0;
    private static readonly float retryConnectionRate = 60; // seconds
    /// <summary>
    /// Set once the server accepts the user info; after that PostUserInfo sends nothing.
    /// </summary>
    private static bool hasUploadedUserInfo = false;

    //Api urls
    private static readonly string serverURL = System.Environment.GetEnvironmentVariable("DRIFT_LEADERBOARD_URL") ?? "https://leaderboards.example/game/"; // setting, read once (ends with '/')
    /// <summary>
    /// Filled in OnEnable by appending each endpoint name to serverURL; every request method reads
    /// these, so OnEnable must have run first.
    /// </summary>
    private string baseURL;
    private string getLeaderboard;
    private string getReplayData;
    private string postLeaderboardEntry;
    private string postLeaderboardBlob;
    private string postUserInfo;
    private string getLeaderboardConnection;

    private void OnEnable()
    {
        baseURL = serverURL;
        getLeaderboard = baseURL + "leaderboard";
        getReplayData = baseURL + "replayData";
        postLeaderboardEntry = baseURL + "leaderboardEntry";
        postLeaderboardBlob = baseURL + "replayEntry";
        postUserInfo = baseURL + "userInfo";
        getLeaderboardConnection = baseURL + "ping";
    }

    public void Initialize()
    {
        // Once a ping has completed, whether it succeeded or not, later calls do nothing;
        // reconnecting is left to the timed retry in HasLeaderboardConnection.
        if (hasInitialized)
            return;

        GetLeaderboardConnection();
    }

    private void OnInitializeCompleted(bool serverConnection)
    {
        // Called when the ping finishes; marking initialized even on failure moves later checks
        // onto the timed retry path.
        hasLeaderboardConnection = serverConnection;
        hasInitialized = true;
    }

    public bool HasLeaderboardConnection()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so until both the
        // GAME_SETTINGS_COMPLETED_GDPR and GAME_SETTINGS_GDPR_SETTING prefs are non-zero this
        // reports no connection and starts no ping.
        if (PlayerPrefs.GetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR) == 0)
            return false;

        if (PlayerPrefs.GetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING) == 0)
            return false;

        if (!hasInitialized)
        {
            // The first call only starts the ping asynchronously and reports false; the answer is
            // available on a later call.
            Initialize();
            return false;
        }

        if (!hasLeaderboardConnection)
        {
            // Retries at most once per retryConnectionRate seconds: if the last try began at 100
            // s, a new ping starts only after Time.time passes 160 s. This call still returns the
            // old false value.
            if (lastConnectionTry + retryConnectionRate < Time.time)
            {
                GetLeaderboardConnection();
            }
        }

        return hasLeaderboardConnection;
    }

    public void GetLeaderboardConnection()
    {
        // Recorded before the coroutine starts, so the retry window counts from the attempt, not
        // from its completion.
        lastConnectionTry = Time.time;
        StartCoroutine(GetLeaderboardConnectionInternal());
    }

    private IEnumerator GetLeaderboardConnectionInternal()
    {
        using UnityWebRequest req = UnityWebRequest.Get(getLeaderboardConnection);
        yield return req.Send();
        // Any non-error response marks the server reachable; the body is not read.
        if (req.isNetworkError  || req.responseCode >= 400)
        {
            Debug.LogError(req.error + "(" + req.responseCode + ")");
            OnInitializeCompleted(false);
            yield break;
        }
        OnInitializeCompleted(true);
    }

    /// <summary>
    /// Starts the fetch coroutine; results arrive later through onDownloaded or onFailed.
    /// </summary>
    public void GetLeaderboard(string leaderboardName, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed, LeaderboardConnectionFilter filterID, PlatformType? platformID = null, string userID = null, List<string> friends = null)
    {
        StartCoroutine(GetLeaderboardInternal(leaderboardName, onDownloaded, onFailed, filterID, platformID, userID, friends));
    }

    private IEnumerator GetLeaderboardInternal(string leaderboardName, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed, LeaderboardConnectionFilter filterID, PlatformType? platformID = null, string userID = null, List<string> friends = null)
    {
        //Setup Parameters
        Dictionary<string, string> leaderboardData = new Dictionary<string, string>();
        // The name is lowercased for the server, but the original name is passed on so
        // ProcessLeaderboard can parse it into the Leaderboard enum.
        leaderboardData["leaderboardName"] = leaderboardName.ToLower();
        leaderboardData["filterID"] = ConvertLeaderboardConnectionFilter(filterID).ToString();
        if (platformID.HasValue) { leaderboardData["platform"] = ConvertPlatformType(platformID.Value).ToString(); }
        if (userID != null) { leaderboardData["userID"] = userID; }
        // Friends are sent as one bracketed, comma-separated segment built by FriendsListToString.
        if (friends != null) { leaderboardData["friends"] = FriendsListToString(friends); }

        //Build URI with parameters
        string leaderboardRequest = getLeaderboard + GetURIParameters(leaderboardData);
        //Fetch Data
        using UnityWebRequest req = UnityWebRequest.Get(leaderboardRequest);
        yield return req.Send();
        if (req.isNetworkError  || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFailed("An error occurred");
            yield break;
        }
        ProcessLeaderboard(leaderboardName, req.downloadHandler.text, onDownloaded, onFailed, filterID);
    }
    
    private void ProcessLeaderboard(string leaderboardName, string data, LeaderboardEntriesFetched onDownloaded, PlatformAPIFailed onFailed, LeaderboardConnectionFilter filterID)
    {
        List<LeaderboardTypes.LeaderboardEntry> resultEntries = new List<LeaderboardTypes.LeaderboardEntry>();

        //Parse Data
        JSONNode resultJsonData = JSON.Parse(data);
        // Only a "result" of 0 counts as success; otherwise onFailed is called even though the
        // HTTP request itself succeeded.
        if(resultJsonData["result"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
        {
            // A null leaderboard still calls onDownloaded, with an empty array.
            if(!resultJsonData["leaderboard"].IsNull)
            {
                JSONArray leaderboardArray = resultJsonData["leaderboard"].AsArray;
                foreach(KeyValuePair<string, JSONNode> json in leaderboardArray)
                {
                    JSONNode node = json.Value;
                    // Each JSON object becomes one entry: the platform user ID is left empty, and
                    // carID is stored in scoreDetails.
                    LeaderboardTypes.LeaderboardEntry entry = new LeaderboardTypes.LeaderboardEntry() {
                        platformUserID = string.Empty,
                        platformUserName = node["userName"],
                        rank = node["rank"].AsInt,
                        score = node["score"].AsInt,
                        scoreDetails = node["carID"].AsInt,
                        replayInfo = node["replayData"],
                    };
                    resultEntries.Add(entry);
                }
            }
            Debug.Log("onDownloaded");
            // Enum.Parse ignores case here, so the name matches a Leaderboard member regardless of
            // casing; a name matching no member makes Enum.Parse throw.
            onDownloaded(resultEntries.ToArray(), (Leaderboard)System.Enum.Parse(typeof(Leaderboard), leaderboardName, true), LeaderboardConnectionFilterToLeaderboardFilter(filterID));
        }
        else
        {
            Debug.Log("onFailed");
            onFailed("Leaderboard failed.");
        }
    }

    public void GetLeaderboardCount(string boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        StartCoroutine(GetLeaderboardCountInternal(boardID, numEntries, onFail));
    }

    private IEnumerator GetLeaderboardCountInternal(string boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        //Setup Parameters
        Dictionary<string, string> leaderboardData = new Dictionary<string, string>();
        leaderboardData["leaderboardName"] = boardID.ToLower();
        // ProcessLeaderboardCount reads the reply's "count" field for this request.
        leaderboardData["filterID"] = ConvertLeaderboardConnectionFilter(LeaderboardConnectionFilter.Count).ToString();

        //Build URI with parameters
        string leaderboardRequest = getLeaderboard + GetURIParameters(leaderboardData);

        //Fetch Data
        using UnityWebRequest req = UnityWebRequest.Get(leaderboardRequest);
        yield return req.Send();
        if (req.isNetworkError || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFail("An error occurred");
            yield break;
        }
        ProcessLeaderboardCount(boardID, req.downloadHandler.text, numEntries, onFail);
    }

    private void ProcessLeaderboardCount(string leaderboardName, string data, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        JSONNode resultJsonData = JSON.Parse(data);
        if (resultJsonData["result"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
        {
            numEntries(resultJsonData["count"].AsInt);
        }
        else
        {
            onFail("Failed to retrieve leaderboardCount");
        }
    }

    public void GetPlayerRank(string boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail, string userID)
    {
        StartCoroutine(GetPlayerRankInternal(boardID, numEntries, onFail, userID));
    }

    private IEnumerator GetPlayerRankInternal(string boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail, string userID)
    {
        //Setup Parameters
        Dictionary<string, string> leaderboardData = new Dictionary<string, string>();
        leaderboardData["leaderboardName"] = boardID.ToLower();
        leaderboardData["filterID"] = ConvertLeaderboardConnectionFilter(LeaderboardConnectionFilter.PlayerRank).ToString();
        // Without a userID, only the board name and filter are sent.
        if(userID != null) { leaderboardData["userID"] = userID; }

        //Build URI with parameters
        string leaderboardRequest = getLeaderboard + GetURIParameters(leaderboardData);

        //Fetch Data
        using UnityWebRequest req = UnityWebRequest.Get(leaderboardRequest);
        yield return req.Send();
        if (req.isNetworkError || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFail("An error occurred");
            yield break;
        }
        ProcessPlayerRank(boardID, req.downloadHandler.text, numEntries, onFail);
    }

    private void ProcessPlayerRank(string leaderboardName, string data, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        JSONNode resultJsonData = JSON.Parse(data);
        if (resultJsonData["result"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
        {
            numEntries(resultJsonData["rank"].AsInt);
        }
        else
        {
            onFail("Failed to retrieve player rank");
        }
    }

    public void GetBestEntry(string boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        StartCoroutine(GetBestEntryInternal(boardID, numEntries, onFail));
    }

    private IEnumerator GetBestEntryInternal(string boardID, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        //Setup Parameters
        Dictionary<string, string> leaderboardData = new Dictionary<string, string>();
        leaderboardData["leaderboardName"] = boardID.ToLower();
        // Uses the NumberOne filter; ProcessBestEntry passes the reply's "score" value, not a
        // rank, to the callback.
        leaderboardData["filterID"] = ConvertLeaderboardConnectionFilter(LeaderboardConnectionFilter.NumberOne).ToString();

        //Build URI with parameters
        string leaderboardRequest = getLeaderboard + GetURIParameters(leaderboardData);

        //Fetch Data
        using UnityWebRequest req = UnityWebRequest.Get(leaderboardRequest);
        yield return req.Send();
        if (req.isNetworkError ||  req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFail("An error occurred");
            yield break;
        }
        ProcessBestEntry(boardID, req.downloadHandler.text, numEntries, onFail);
    }

    public void ProcessBestEntry(string boardID, string data, PlatformAPISuccessWithResult<int> numEntries, PlatformAPIFailed onFail)
    {
        JSONNode resultJsonData = JSON.Parse(data);
        if (resultJsonData["result"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
        {
            numEntries(resultJsonData["score"].AsInt);
        }
        else
        {
            onFail("Failed to retrieve best entry");
        }
    }

    /// <summary>
    /// Logs replayInfo and starts the download; this overload's callback receives only the bytes.
    /// </summary>
    public void GetReplayData(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, string replayInfo, LeaderboardReplayDownloaded onFetch, PlatformAPIFailed onFail, string userID = null)
    {
        Debug.Log("GetReplayData: " + replayInfo);
        StartCoroutine(GetReplayDataInternal(board, filter, replayInfo, onFetch, onFail, userID));
    }

    private IEnumerator GetReplayDataInternal(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, string replayInfo, LeaderboardReplayDownloaded onFetch, PlatformAPIFailed onFail, string userID = null)
    {
        // Maps the ghost-car filter to a replay filter: Global becomes Top, OnlyMe becomes
        // PersonalBest, and every other value becomes UniqueID.
        ReplayFilter internalFilter = ReplayFilter.UniqueID;
        if (filter == LeaderboardTypes.GhostCarFilterType.Global)
        {
            internalFilter = ReplayFilter.Top;
        }
        else if (filter == LeaderboardTypes.GhostCarFilterType.OnlyMe)
        {
            internalFilter = ReplayFilter.PersonalBest;
        }

        Dictionary<string, string> replayData = new Dictionary<string, string>();
        replayData["filter"] = ConvertReplayFilter(internalFilter).ToString();
        // replayInfo goes out as its own path segment after the filter, since GetURIParameters
        // drops the key names.
        replayData["extention"] = replayInfo;
        if (userID != null) { replayData["userID"] = userID; }

        string replayDataRequest = getReplayData + GetURIParameters(replayData);
        Debug.Log(replayDataRequest);
        using UnityWebRequest req = UnityWebRequest.Get(replayDataRequest);
        // Instead of yielding the send operation, the coroutine polls isDone once per frame;
        // either way it resumes only after completion.
        req.Send();
        while(!req.isDone)
        {
            yield return null;
        }
        // 204 is checked first because it is below 400 and is not a network error, so otherwise it
        // would reach ProcessReplayData with an empty body.
        if(req.responseCode == 204) //No Data
        {
            Debug.LogWarning("No replay data found. This could be because the leaderboard is still empty");
            // The message differs so the personal-best case can say the player has no run of their
            // own yet.
            if (internalFilter == ReplayFilter.PersonalBest)
            {
                onFail("You do not yet have any data for the event.");
            }
            else
            {
                onFail("No replay data available yet for the event.");
            }
            yield break;
        }
        if (req.isNetworkError || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFail("Failed to get replay data.");
            yield break;
        }
        // The raw bytes are passed on unparsed; replay downloads have no "result" check.
        byte[] allData = req.downloadHandler.data;
        ProcessReplayData(board, filter, allData, onFetch);
    }

    private void ProcessReplayData(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, byte[] data, LeaderboardReplayDownloaded onFetch)
    {
        Debug.Log("ProcessReplayData");
        onFetch(data);        
    }

    /// <summary>
    /// This overload's callback also receives the board and filter, so one handler can serve
    /// several requests; on 204 it reports the same generic message whatever the filter.
    /// </summary>
    public void GetReplayData(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, string replayInfo, LeaderboardReplayDownloadedForFilter onFetch, PlatformAPIFailed onFail, string userID = null)
    {
        Debug.Log("GetReplayData: " + replayInfo);
        StartCoroutine(GetReplayDataInternal(board, filter, replayInfo, onFetch, onFail, userID));
    }

    private IEnumerator GetReplayDataInternal(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, string replayInfo, LeaderboardReplayDownloadedForFilter onFetch, PlatformAPIFailed onFail, string userID = null)
    {
        ReplayFilter internalFilter = ReplayFilter.UniqueID;
        if (filter == LeaderboardTypes.GhostCarFilterType.Global)
        {
            internalFilter = ReplayFilter.Top;
        }
        else if (filter == LeaderboardTypes.GhostCarFilterType.OnlyMe)
        {
            internalFilter = ReplayFilter.PersonalBest;
        }

        Dictionary<string, string> replayData = new Dictionary<string, string>();
        replayData["filter"] = ConvertReplayFilter(internalFilter).ToString();
        replayData["extention"] = replayInfo;
        if (userID != null) { replayData["userID"] = userID; }

        string replayDataRequest = getReplayData + GetURIParameters(replayData);
        using UnityWebRequest req = UnityWebRequest.Get(replayDataRequest);
        Debug.Log(replayDataRequest);
        req.Send();
        while (!req.isDone)
        {
            yield return null;
        }
        if (req.responseCode == 204) //No Data
        {
            Debug.LogWarning("No replay data found. This could be because the leaderboard is still empty");
            onFail("Failed to get replay data.");
            yield break;
        }
        if (req.isNetworkError || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFail("Failed to get replay data.");
            yield break;
        }
        byte[] allData = req.downloadHandler.data;
        ProcessReplayData(board, filter, allData, onFetch);
    }

    private void ProcessReplayData(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter, byte[] data, LeaderboardReplayDownloadedForFilter onFetch)
    {
        Debug.Log("ProcessReplayData");
        onFetch(board, filter, data);
    }

    public void PostUserInfo(PlatformType platformID, string userID, string userName)
    {
        Debug.Log("PostUserInfo");
        // The flag is static, so once any instance has uploaded, every later call returns without
        // a request.
        if (hasUploadedUserInfo)
            return;
        

        StartCoroutine(PostUserInfoInternal(platformID, userID, userName));
    }

    private IEnumerator PostUserInfoInternal (PlatformType platformID, string userID, string userName) {

        Debug.Log("PostUserInfoInternal: (platformID: " + ConvertPlatformType(platformID) + ") (userID: " + userID + ") (userName: " + userName + ")");
        
        Dictionary<string, string> userInfo = new Dictionary<string, string>();
        // Sent as POST form fields, unlike the GET requests, which carry their values as path
        // segments.
        userInfo["platformID"] = ConvertPlatformType(platformID).ToString();
        userInfo["userID"] = userID;
        userInfo["userName"] = userName;

        string userInfoRequest = postUserInfo;

        using UnityWebRequest req = UnityWebRequest.Post(userInfoRequest, userInfo);
        Debug.Log(userInfoRequest);
        yield return req.Send();
        // HTTP failures are only logged; there is no callback, and the flag stays false, so a
        // later call tries again.
        if (req.isNetworkError || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            yield break;
        }
        ProcessUserInfo(req.downloadHandler.text);
    }

    private void ProcessUserInfo(string data)
    {
        Debug.Log("ProcessUserInfo:" + data);
        JSONNode resultJsonData = JSON.Parse(data);
        // Only a success result sets the flag; any other reply leaves it false.
        if (resultJsonData["result"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
        {
            Debug.Log("Uploaded user info");
            hasUploadedUserInfo = true;
        }
    }
    
    public void PostLeaderboardEntry (string leaderboardName, int score, int carID, PlatformType platformID, string userID, byte[] replayBlob, PlatformAPISuccessWithResult<bool> onPosted, PlatformAPIFailed onFail)
    {
        Debug.Log("PostLeaderboardEntry");
        StartCoroutine(PostLeaderboardEntryInternal(leaderboardName, score, carID, platformID, userID, replayBlob, onPosted, onFail));
    }

    public void PostLeaderboardReplayBlob(string leaderboardBlob, byte[] replayBlob, PlatformAPISuccessWithResult<bool> onPosted, PlatformAPIFailed onFail)
    {
        // A missing blob reports false through onPosted without sending anything.
        if(replayBlob == null)
        {
            onPosted(false);
            return;
        }
        StartCoroutine(PostLeaderboardReplayBlobInternal(leaderboardBlob, replayBlob, onPosted, onFail));
    }

    private IEnumerator PostLeaderboardReplayBlobInternal(string leaderboardBlob, byte[] replayBlob, PlatformAPISuccessWithResult<bool> onPosted, PlatformAPIFailed onFail)
    {
        List<IMultipartFormSection> formData = new List<IMultipartFormSection>();

        // The blob name taken from the server reply is appended as one more path segment.
        string leaderboardBlobRequest = postLeaderboardBlob + "/" + leaderboardBlob;
        using (UnityWebRequest www = UnityWebRequest.Post(leaderboardBlobRequest, formData))
        {
            // The empty form only creates a POST request; its upload handler is then replaced by
            // one carrying the raw replay bytes.
            www.SetRequestHeader("Content-Type", "text/html");
            www.uploadHandler = new UploadHandlerRaw(replayBlob);
            www.uploadHandler.contentType = "text/html";
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();
            if (www.isNetworkError || www.responseCode >= 400)
            {
                Debug.LogError(www.error);
                onFail("An error occurred");
                yield break;
            }
        }        
        // Reached only after the using block has disposed the request; true means the replay was
        // uploaded.
        onPosted(true);
    }

    private IEnumerator PostLeaderboardEntryInternal (string leaderboardName, int score, int carID, PlatformType platformID, string userID, byte[] replayBlob, PlatformAPISuccessWithResult<bool> onPosted, PlatformAPIFailed onFail) {

        Dictionary<string, string> leaderboardEntry = new Dictionary<string, string>();
        // The checksum below lowercases the original name itself, so the field and the hash use
        // the same text.
        leaderboardEntry["leaderboardName"] = leaderboardName.ToLower();
        leaderboardEntry["score"] = score.ToString();
        leaderboardEntry["carID"] = carID.ToString();
        leaderboardEntry["platformID"] = ConvertPlatformType(platformID).ToString();
        leaderboardEntry["userID"] = userID;
        // Built from the same name, score, car, platform and user values sent alongside it.
        leaderboardEntry["checksum"] = ComputeSha256HashLeaderboardEntry(leaderboardName, score, carID, ConvertPlatformType(platformID), userID);
        
        string leaderboardEntryRequest = postLeaderboardEntry;

        using UnityWebRequest req = UnityWebRequest.Post(leaderboardEntryRequest, leaderboardEntry);
        yield return req.Send();
        if (req.isNetworkError || req.responseCode >= 400)
        {
            Debug.LogError(req.error);
            onFail("An error occurred");
            yield break;
        }
        ProcessLeaderboardEntry(req.downloadHandler.text, replayBlob, onPosted, onFail);
    }

    private void ProcessLeaderboardEntry(string data, byte[] replayBlob, PlatformAPISuccessWithResult<bool> onPosted, PlatformAPIFailed onFail)
    {
        Debug.Log(data);
        JSONNode resultJsonData = JSON.Parse(data);
        if (resultJsonData["result"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
        {
            Debug.Log("Uploaded stats succesfully");

            // needReplayBlob is compared with the success code, so a value of 0 means the replay
            // is wanted; any other value ends with onPosted(false).
            if(resultJsonData["needReplayBlob"].AsInt == ConvertLeaderboardResultCode(LeaderboardResultCode.Succes))
            {
                Debug.Log("Replay Blob needed");
                // The reply's "replayBlob" string names the upload target; onPosted and onFail are
                // handed on, so the caller hears only the outcome of the blob upload.
                PostLeaderboardReplayBlob(resultJsonData["replayBlob"], replayBlob, onPosted, onFail);
            }
            else
            {
                onPosted(false);
            }
        }
        else
        {
            onFail("Leaderboard entry failed.");
        }
    }

    //Private functions
    private string GetURIParameters(Dictionary<string, string> URIParams)
    {
        // Keys are discarded and each value becomes one path segment in the dictionary's
        // enumeration order, e.g. name "event1" and filter "0" give "/event1/0"; an empty
        // dictionary gives an empty string.
        string result = string.Empty;
        if(URIParams.Count == 0)
        {
            return result;
        }
        result += "/";
        foreach (KeyValuePair<string, string> json in URIParams)
        {
            result += json.Value;
            result += "/";
        }
        // Drops the trailing '/' added after the last value.
        result = result.Remove(result.Length - 1);

        return result;
    }

    private string FriendsListToString(List<string> friends)
    {
        // Example: ["a","b"] gives "[a,b]"; an empty list gives "[]", because the trailing comma
        // is removed only when there is at least one friend.
        string result = "[";
        for(int i = 0; i < friends.Count; i++)
        {
            result += friends[i] + ",";
        }
        result = (friends.Count > 0) ? result.Remove(result.Length - 1) : result;
        result += "]";
        return result;
    }

    private string ComputeSha256HashLeaderboardEntry(string leaderboardName, int score, int carID, int platformID, string userID) {
        // Fields are joined with fixed separators, and carID and platformID are added first, so
        // car 3 on Steam (2) contributes 5, just as car 5 on Epic (0) does.
        string checksum = "" + leaderboardName.ToLower() + "SALT_PART_1" + score + "SALT_PART_2" + (carID + platformID) + "SALT_PART_3" + userID;
        
        // Create a SHA256   
        using (SHA256 sha256Hash = SHA256.Create())
        {
            // ComputeHash - returns byte array  
            byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(checksum));

            // Convert byte array to a string   
            StringBuilder builder = new StringBuilder();
            // Each byte becomes two lowercase hex digits, giving a 64-character string.
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }
}

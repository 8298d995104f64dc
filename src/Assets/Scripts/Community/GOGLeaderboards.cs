using UnityEngine;
using Galaxy.Api;


/// <summary>
/// A MonoBehaviour class that controls the GOG Implementatin of Leaderboards.  There should only ever be one instance of this class in the scene at a time.
/// This will handle all available calls that are listed here: http://d01nfaql3q3lc.cloudfront.net/downloads/FullDocumentation-v1.11.zip
/// </summary>
public class GOGLeaderboards : MonoBehaviour  
{
    /// <summary>
    /// Capacity of the details buffer read for each entry. Only the first byte is kept, in
    /// LeaderboardEntry.scoreDetails.
    /// </summary>
    private const int DetailsSize = 1;

    // listeners and callbacks
    private LeaderboardsRetrieveListener definitionsRetrieveListener;
    /// <summary>
    /// The two retrieve listeners differ only in whether they log. FindOrCreateLeaderboard picks
    /// one by its silent flag.
    /// </summary>
    private LeaderboardRetrieveListener leaderboardRetrieveListener;
    private LeaderboardRetrieveListener silentLeaderboardRetrieveListener;
    private LeaderboardEntriesRetrieveListener entriesRetrieveListener;
    private LeaderboardScoreUpdateListener scoreUpdateListener;

	private static PlatformGOG GOG
	{
		// The cast throws InvalidCastException if the active platform object is not a PlatformGOG.
		get { return (PlatformGOG)Platform.Get(); }
	}

    /// <summary>
    /// Bool to indicate whether the leaderboard definitions have been retrieved.
    /// </summary>
    private bool Ready
    {
        // Only valid between OnEnable and OnDisable, because OnDisable sets the listener to null.
        get { return definitionsRetrieveListener.retrieved; }
    }

    /// <summary>
    /// Method for finding global GOG Overlay leaderboards.
    /// </summary>
    void OnEnable()
    {
        // Receiving notifications
        if (definitionsRetrieveListener == null)
        {
            // The listeners are created before RequestLeaderboards so the callbacks have a
            // receiver. The null checks keep one instance per field if OnEnable runs again.
            definitionsRetrieveListener = new LeaderboardsRetrieveListener();
        }
        if (leaderboardRetrieveListener == null)
        {
            leaderboardRetrieveListener = new LeaderboardRetrieveListener(false);
        }
        if (silentLeaderboardRetrieveListener == null)
        {
            silentLeaderboardRetrieveListener = new LeaderboardRetrieveListener(true);
        }
        if (entriesRetrieveListener == null)
        {
            entriesRetrieveListener = new LeaderboardEntriesRetrieveListener();
        }
        if (scoreUpdateListener == null)
        {
            scoreUpdateListener = new LeaderboardScoreUpdateListener();
        }

        Debug.Log("Requesting leaderboard definitions");

        try
        {
            // The result arrives later through LeaderboardsRetrieveListener, which sets Ready.
            GalaxyInstance.Stats().RequestLeaderboards();
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Stats and achievements definitions could not be retrieved:" + error);
        }
    }

    /// <summary>
    /// Method for disabling the GOG Overlay leaderboards.
    /// </summary>
    void OnDisable()
    {
        // Dispose of the listeners
        if (definitionsRetrieveListener != null) { definitionsRetrieveListener.Dispose(); definitionsRetrieveListener = null; }
        // Each field is set to null after Dispose so the next OnEnable builds fresh listeners.
        if (leaderboardRetrieveListener != null) { leaderboardRetrieveListener.Dispose(); leaderboardRetrieveListener = null; }
        if (silentLeaderboardRetrieveListener != null) { silentLeaderboardRetrieveListener.Dispose(); silentLeaderboardRetrieveListener = null; }
        if (entriesRetrieveListener != null) { entriesRetrieveListener.Dispose(); entriesRetrieveListener = null; }
        if (scoreUpdateListener != null) { scoreUpdateListener.Dispose(); scoreUpdateListener = null; }
    }

    /// <summary>
    /// Method to check if all existing leaderboards are up to date and to update them if they are not.
    /// </summary>
    public void CheckLeaderboards(int offset = 0, bool silent = false)
    {
        // The offset counts back from the end. With 10 names and offset 3, startIndex is 7 and
        // only indices 7 to 9 are processed. Offset 0 processes every leaderboard.
        int startIndex = 0;
        if(offset != 0)
        {
            startIndex = LeaderboardTypes.k_LeaderboardNames.Length - offset;
        }

        for(int i = startIndex; i < LeaderboardTypes.k_LeaderboardNames.Length; i++)
        {
            // The enum name is the API name and the array entry is the display name, so
            // Leaderboard values and k_LeaderboardNames must stay in the same order. Every board
            // is sorted descending and shown as milliseconds.
            FindOrCreateLeaderboard(((Leaderboard)i).ToString(), LeaderboardTypes.k_LeaderboardNames[i], LeaderboardSortMethod.LEADERBOARD_SORT_METHOD_DESCENDING, LeaderboardDisplayType.LEADERBOARD_DISPLAY_TYPE_TIME_MILLISECONDS, silent);
        }
    }

    /// <summary>
    /// Method to find or create a leaderboard. If the leaderboard already exists, it will use that leaderboard. 
    /// </summary>

    public void FindOrCreateLeaderboard(string leaderboardName, string displayName, LeaderboardSortMethod sortMethod, LeaderboardDisplayType displayType, bool silent = false)
    {
        if(!silent)
        {
            Debug.Log("Finding or creating leaderboard " + leaderboardName);
        }
        
        try
        {
            // The call is asynchronous. Its outcome only reaches the chosen listener, which just
            // logs.
            GalaxyInstance.Stats().FindOrCreateLeaderboard(leaderboardName, displayName, sortMethod, displayType, silent ? silentLeaderboardRetrieveListener : leaderboardRetrieveListener);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Unable to find or create leaderboard " + leaderboardName + ": " + error);
        }
    }

    /// <summary>
    /// Method to get the number of entries on a leaderboard. 
    /// </summary>
    public uint GetNumberOfLeaderboardEntries(Leaderboard leaderboardName)
    {
        Debug.Log("Getting number of entries in leaderboard " + leaderboardName.ToString());

        // Stays 0 if the call throws, which looks the same as an empty leaderboard.
        uint numEntries = 0;

        try
        {
            numEntries = GalaxyInstance.Stats().GetLeaderboardEntryCount(leaderboardName.ToString());

            Debug.Log("Number of entries in leaderboard " + leaderboardName + " : " + numEntries);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Unable to get number of leaderboard entries in " + leaderboardName + " : " + error);
        }

        return numEntries;
    }

    /// <summary>
    /// Method to request the global scores and user ID for a leaderboard.  If any requested entry doesn't exist on the server, it's not returned.
    /// </summary>
    public void RequestLeaderboardEntriesGlobal(Leaderboard leaderboardName, uint rangeStart, uint rangeEnd)
    {
        Debug.Log("Getting global leaderboard entries for " + leaderboardName);
        try
        {
            // Nothing is returned here. Results reach LeaderboardEntriesRetrieveListener, which
            // forwards them to PlatformGOG.
            GalaxyInstance.Stats().RequestLeaderboardEntriesGlobal(leaderboardName.ToString(), rangeStart, rangeEnd);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not retrieve global leaderboard entries on " + leaderboardName + " : " + error);
        }
    }

    /// <summary>
    /// Method to request the leaderboard entries around the the local user for a leaderboard.
    /// </summary>
    public void RequestLeaderboardEntriesAroundUser(Leaderboard leaderboardName, uint countBefore, uint countAfter, GalaxyID userID)
    {
        Debug.Log("Getting leaderboard entries around user"+userID + " for " + leaderboardName);
        try
        {
            GalaxyInstance.Stats().RequestLeaderboardEntriesAroundUser(leaderboardName.ToString(), countBefore, countAfter, userID);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not retrieve leaderboard entries around user " + userID + " on " + leaderboardName + " : " + error);
        }
    }

    /// <summary>
    /// Method to request the leaderboard entries for the specified users.
    /// </summary>
    public void RequestLeaderboardEntriesForUsers(Leaderboard leaderboardName, GalaxyID[] userIDs)
    {
        Debug.Log("Getting leaderboard entries for users on " + leaderboardName);
        try
        {
            GalaxyInstance.Stats().RequestLeaderboardEntriesForUsers(leaderboardName.ToString(), ref userIDs);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not retrieve leaderboard entries for users on " + leaderboardName + " : " + error);
        }
    }

    /// <summary>
    /// Method to submit a score for the local user on the given leaderboard
    /// </summary>
    public void SetLeaderboardScore(Leaderboard leaderboardName, int score, byte[] details, ILeaderboardScoreUpdateListener listener, bool forceUpdate = false)
    {
        Debug.Log("Setting score " + score + " on leaderboard " + leaderboardName);

        try
        {
            // details must not be null, and its whole length is sent. The outcome goes to the
            // listener the caller passes, not to scoreUpdateListener.
            GalaxyInstance.Stats().SetLeaderboardScoreWithDetails(leaderboardName.ToString(), score, details, (uint)details.Length, forceUpdate, listener);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not set score on leaderboard " + leaderboardName + " : " + error);
        }
    }

    #region Listeners
    /// <summary>
    /// Definition of LeaderboardsRetrieveListener.  This will respond when there is a callback saying that the global leaderboards have been retrieved.
    /// </summary>
    class LeaderboardsRetrieveListener : GlobalLeaderboardsRetrieveListener
    {
        /// <summary>
        /// False until a success callback arrives, and set back to false by any later failure.
        /// </summary>
        public bool retrieved = false;

        public override void OnLeaderboardsRetrieveFailure(ILeaderboardsRetrieveListener.FailureReason failureReason)
        {
            Debug.LogWarning("Leaderboards definitions could not be retrieved: " + failureReason);

            retrieved = false;
        }

        public override void OnLeaderboardsRetrieveSuccess()
        {
            Debug.Log("Leaderboards definitions successfully retrieved");

            retrieved = true;
        }
    }
    /// <summary>
    /// Definition of LeaderboardRetrieveListener.  This will respond when there is a callback saying that a particular leaderboard has been retrieved.
    /// </summary>
    class LeaderboardRetrieveListener : ILeaderboardRetrieveListener
    {
        private bool silent;

        public LeaderboardRetrieveListener(bool silent)
        {
            this.silent = silent;
        }

        public override void OnLeaderboardRetrieveFailure(string name, ILeaderboardRetrieveListener.FailureReason failureReason)
        {
            if(!this.silent)
            {
                Debug.LogWarning("Leaderboard " + name + " could not be retrieved: " + failureReason);
            }
        }

        public override void OnLeaderboardRetrieveSuccess(string name)
        {
            if(!this.silent)
            {
                Debug.Log("Leaderboard " + name + " successfully retrieved");
            }
        }
    }

    /// <summary>
    /// Definition of LeaderboardEntriesRetrieveListener.  This will respond when there is a callback saying that the scores on a particular leaderboard have been retrieved.
    /// </summary>
    class LeaderboardEntriesRetrieveListener : GlobalLeaderboardEntriesRetrieveListener
    {
        public override void OnLeaderboardEntriesRetrieveFailure(string name, ILeaderboardEntriesRetrieveListener.FailureReason failureReason)
        {
            // NOT_FOUND is reported as a successful empty result, so callers get an empty array
            // rather than a failure.
            if (failureReason == ILeaderboardEntriesRetrieveListener.FailureReason.FAILURE_REASON_NOT_FOUND)
            {
                Debug.Log("None of the specified entries were found on " + name);

                GOG.LeaderboardSuccessfulRetrieve(new LeaderboardTypes.LeaderboardEntry[0]);
            }
            else
            {
                Debug.LogWarning("Leaderboard entries failed to retrieve on " + name + " : " + failureReason);

                GOG.LeaderboardFailedRetrieve(failureReason.ToString());
            }
        }

        public override void OnLeaderboardEntriesRetrieveSuccess(string name, uint entryCount)
        {
            Debug.Log("Leaderboard entries successfully retrieved on " + name);
            
            uint rank = 0;
            int score = 0;
            // One buffer is reused for every entry. This works because each entry copies out
            // scoreDetails[0] before the next read.
            byte [] scoreDetails = new byte [DetailsSize];
            // Each call overwrites this with the number of bytes written. A size other than
            // DetailsSize is only logged, and the entry is still kept.
            uint detailsCount = DetailsSize;
            var platformLeaderboardEntries = new LeaderboardTypes.LeaderboardEntry[entryCount];

            for (uint i = 0; i < entryCount; i++)
            {
                GalaxyID user = new GalaxyID();
                GalaxyInstance.Stats().GetRequestedLeaderboardEntryWithDetails(i, ref rank, ref score, scoreDetails, DetailsSize, ref detailsCount, ref user);

                if (detailsCount != DetailsSize)
                {
                    Debug.LogWarning("Incorrect details size returned: " + detailsCount);
                }

                platformLeaderboardEntries[i] = new LeaderboardTypes.LeaderboardEntry();
                platformLeaderboardEntries[i].platformUserID = user.ToString();
                platformLeaderboardEntries[i].platformUserName = GalaxyInstance.Friends().GetFriendPersonaName(user);
                // The uint rank is cast to int, so a rank above int.MaxValue would wrap negative.
                platformLeaderboardEntries[i].rank = (int)rank;
                platformLeaderboardEntries[i].score = score;
                platformLeaderboardEntries[i].scoreDetails = scoreDetails[0];
            }

            // Entries are passed in SDK index order, 0 to entryCount - 1.
            GOG.LeaderboardSuccessfulRetrieve(platformLeaderboardEntries);
        }
    }

    /// <summary>
    /// Only logs the outcome. Scores sent through SetLeaderboardScore report to the listener the
    /// caller supplies.
    /// </summary>
    class LeaderboardScoreUpdateListener : GlobalLeaderboardScoreUpdateListener
    {
        public override void OnLeaderboardScoreUpdateFailure(string name, int score, ILeaderboardScoreUpdateListener.FailureReason failureReason)
        {
            Debug.LogWarning("Leaderboard score failed to set on " + name + " : " + failureReason);
        }

        public override void OnLeaderboardScoreUpdateSuccess(string name, int score, uint oldRank, uint newRank)
        {
            Debug.Log("Leaderboard score successfully set.");
        }
    }
    #endregion
}

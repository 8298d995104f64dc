/*
 * Drives an eight-row leaderboard screen. It asks Platform for the entries of the current board
 * and filter, shows them in paired Selected and DeSelected texts and replay icons, and starts
 * replay downloads for chosen rows. Most state is static, so the board, the filter, the entry
 * cache and the per-board rank, count and best score outlive any one instance, and static
 * callbacks reach the live component through Instance(). RefreshBoard reuses the cache only when
 * it matches the current board and filter; otherwise StateChanged clears the rows and downloads
 * again. Start must run before any display call, because it builds the row lists and finds the
 * panels that SetStatusString toggles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LeaderboardScreenUpdater : MonoBehaviour
{
	/// <summary>
	/// Rows are looked up in the scene as Row1 through Row8, and at most this many entries are
	/// drawn, so changing it needs matching row objects.
	/// </summary>
	public static int NUM_ENTRIES = 8;

	private static Leaderboard m_eCurrentLeaderboard = Leaderboard.Drift_Tutorial_1;
	private static LeaderboardTypes.LeaderboardFilter m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.AroundUser;

	public static bool LeaderboardScreenIsActive = false;

	/// <summary>
	/// These arrays are indexed by the Leaderboard enum cast to int, so every enum value must be
	/// below k_LeaderboardNames.Length. A zero rank or count means not yet known, which
	/// UpdateRankAndLeaderboardCountInfo treats as a reason to download.
	/// </summary>
	private static int[]                       m_KnownRankPerLeaderboard          = new int[LeaderboardTypes.k_LeaderboardNames.Length];
	private static int[]                       m_KnownCountPerLeaderboard         = new int[LeaderboardTypes.k_LeaderboardNames.Length];
	private static int[]                       m_KnownBestScoresPerLeaderboard    = new int[LeaderboardTypes.k_LeaderboardNames.Length];

	/// <summary>
	/// Keeps the last shown entries together with the board and filter they were fetched for, so
	/// CacheOutOfDate can tell whether they still apply.
	/// </summary>
	private class LeaderboardEntryCache
	{
		public Leaderboard                      forLeaderboard;
		public LeaderboardTypes.LeaderboardFilter  filterType;                
		public LeaderboardTypes.LeaderboardEntry[] m_Entries;
	}
	/// <summary>
	/// Null means nothing usable is cached, and several paths set it to null to force a fresh
	/// download.
	/// </summary>
	private static LeaderboardEntryCache m_EntryCache;

	
	private static LeaderboardScreenUpdater mInstance = null;
	private string StatusString;

	private List <Text> RankTextSelected;
	private List <Text> NameTextSelected;
	private List <Text> CarTextSelected;
	private List <Text> ScoreTextSelected;
	private List <Text> RankTextDeSelected;
	private List <Text> NameTextDeSelected;
	private List <Text> CarTextDeSelected;
	private List <Text> ScoreTextDeSelected;

	private List <Image> ReplayEnabledSelected;
	private List <Image> ReplayDisabledSelected;
	private List <Image> ReplayEnabledDeSelected;
	private List <Image> ReplayDisabledDeSelected;


	private GameObject entriesParent;
	private GameObject statusParent;
	private Text statusUIText;

	int index;

	/// <summary>
	/// Searches the scene on first use and keeps the result. It returns null when no such component
	/// exists, which the static callbacks check before using it.
	/// </summary>
	public static LeaderboardScreenUpdater Instance ()
	{
		if (mInstance == null) {
			mInstance = GameObject.FindObjectOfType<LeaderboardScreenUpdater> ();
		}
		return mInstance;
	}

	void OnEnable()
	{
	}

	public static Leaderboard GetCurrentLeaderboard()
	{
		return m_eCurrentLeaderboard;
	}

	void Start ()
	{
		RankTextSelected  = new List<Text> ();
		NameTextSelected  = new List<Text> ();
		CarTextSelected   = new List<Text> ();
		ScoreTextSelected = new List<Text> ();

		RankTextDeSelected  = new List<Text> ();
		NameTextDeSelected  = new List<Text> ();
		CarTextDeSelected   = new List<Text> ();
		ScoreTextDeSelected = new List<Text> ();

		ReplayEnabledSelected  = new List<Image> ();
		ReplayDisabledSelected = new List<Image> ();
		ReplayEnabledDeSelected  = new List<Image> ();
		ReplayDisabledDeSelected = new List<Image> ();

		InitText ();
		InitReplayImages ();

		// Restores the saved board, defaulting to enum value 0, while the filter always starts at
		// AroundUser.
		m_eCurrentLeaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
		m_CurrentFilter       = LeaderboardTypes.LeaderboardFilter.AroundUser;

		// Requires a WatchReplayFromLeaderboard component, a StatusPanel object and an
		// ErrorLabel/Text object in the scene, because a missing one makes these lines throw.
		entriesParent  = FindObjectOfType<WatchReplayFromLeaderboard> ().gameObject;
		statusParent   = GameObject.Find("StatusPanel");
		statusUIText   = GameObject.Find("ErrorLabel/Text").GetComponent<Text>();
		SetStatusString(null);
	}

	public void OnEnterScreen()
	{
		LeaderboardScreenIsActive = true;
		// Forcing skips the cache check, so every entry to the screen downloads again.
		RefreshBoard(true);
	}

	public void OnExitScreen()
	{
		LeaderboardScreenIsActive = false;
	}

	void RefreshBoard(bool forceUpdate = false)
	{
		if(CacheOutOfDate() || forceUpdate)
		{
			StateChanged();
		}
		else
		{
			if(Debug.isDebugBuild) Debug.Log("Updating leaderboard from entry cache");
			UpdateLeaderboardFromEntries(m_EntryCache.m_Entries);
		}
	}

	void InitText ()
	{
		// Scene rows are numbered from 1, so list index i-1 holds row i.
		for (int i = 1; i <= NUM_ENTRIES; ++i) {
			this.RankTextSelected.Add (GameObject.Find ("Row" + i).transform.Find ("Selected/Rank").GetComponent<Text> ());
			this.NameTextSelected.Add (GameObject.Find ("Row" + i).transform.Find ("Selected/Name").GetComponent<Text> ());
			this.CarTextSelected.Add  (GameObject.Find ("Row" + i).transform.Find ("Selected/Car").GetComponent<Text> ());
			this.ScoreTextSelected.Add(GameObject.Find ("Row" + i).transform.Find ("Selected/Score").GetComponent<Text> ());

			this.RankTextDeSelected.Add (GameObject.Find ("Row" + i).transform.Find ("DeSelected/Rank").GetComponent<Text> ());
			this.NameTextDeSelected.Add (GameObject.Find ("Row" + i).transform.Find ("DeSelected/Name").GetComponent<Text> ());
			this.CarTextDeSelected.Add  (GameObject.Find ("Row" + i).transform.Find ("DeSelected/Car").GetComponent<Text> ());
			this.ScoreTextDeSelected.Add(GameObject.Find ("Row" + i).transform.Find ("DeSelected/Score").GetComponent<Text> ());
		}
	}


	void InitReplayImages ()
	{
		for (int i = 1; i <= NUM_ENTRIES; ++i) {
			this.ReplayEnabledSelected.Add (GameObject.Find ("Row" + i).transform.Find ("Selected/ReplayEnabled").GetComponent<Image> ());
			this.ReplayDisabledSelected.Add (GameObject.Find ("Row" + i).transform.Find ("Selected/ReplayDisabled").GetComponent<Image> ());
			this.ReplayEnabledDeSelected.Add (GameObject.Find ("Row" + i).transform.Find ("DeSelected/ReplayEnabled").GetComponent<Image> ());
			this.ReplayDisabledDeSelected.Add (GameObject.Find ("Row" + i).transform.Find ("DeSelected/ReplayDisabled").GetComponent<Image> ());
		}
	}

	//function to limit characters per column and add elipsis
	string LimitTextLength (string text, int maxLength)
	{
		// Adds three dots after cutting, so the result can reach maxLength+3 characters; with
		// maxLength 7, "12,345,678" becomes "12,345,...". A null text throws.
		if (text.Length > maxLength) {
			text = text.Substring (0, maxLength);
			text += "...";
		}
		return text;
	}
 
	public void ClearLeaderboard()
	{
		// Resets every row to dashes and shows the disabled replay icon in both the Selected and
		// the DeSelected variant.
		for(int i = 0; i < NUM_ENTRIES; i++){
			RankTextSelected[i].text  = "-";
			NameTextSelected[i].text  = "-";
			CarTextSelected[i].text   = "-";
			ScoreTextSelected[i].text = "-";

			RankTextDeSelected[i].text  = "-";
			NameTextDeSelected[i].text  = "-";
			CarTextDeSelected[i].text   = "-";
			ScoreTextDeSelected[i].text = "-";

			this.ReplayEnabledSelected[i].enabled = false;
			this.ReplayDisabledSelected[i].enabled = true;

			this.ReplayEnabledDeSelected[i].enabled = false;
			this.ReplayDisabledDeSelected[i].enabled = true;
		}
	}

	public void ResetLeaderboard()
	{
		// Also dropping the cache makes the next RefreshBoard download instead of redrawing old
		// entries.
		m_EntryCache = null;
		ClearLeaderboard();
	}

	public int GetKnownLeaderboardNumEntries(Leaderboard forLeaderboard)
	{
		return m_KnownCountPerLeaderboard[(int)forLeaderboard];
	}
		

	/// <summary>
	/// Static so it can be handed to Platform as a callback, and it reports through the live
	/// instance only if one exists.
	/// </summary>
	static private void OnScoresDownloadFailed(string error)
	{
		Debug.Log("Leaderboard download failed: " + error);
		if(LeaderboardScreenUpdater.Instance())
		{
			LeaderboardScreenUpdater.Instance().SetStatusString("error retrieving leaderboard: \n" + error);
		}
	}

	static private void OnScoresDownloaded(LeaderboardTypes.LeaderboardEntry[] entries, Leaderboard forLeaderboard, LeaderboardTypes.LeaderboardFilter forFilter) 
	{
		if(LeaderboardScreenUpdater.Instance())
		{
			LeaderboardScreenUpdater.Instance().OnScoresDownloaded_Internal(entries, forLeaderboard, forFilter);
		}
	}

	private void OnScoresDownloaded_Internal(LeaderboardTypes.LeaderboardEntry[] entries, Leaderboard forLeaderboard, LeaderboardTypes.LeaderboardFilter forFilter)
	{
		// Drops results for a board or filter the user has since left, so a slow reply cannot
		// overwrite the current view.
		if(forLeaderboard == m_eCurrentLeaderboard && forFilter == m_CurrentFilter)
		{
			UpdateLeaderboardFromEntries(entries);
		}
		else
		{
			if(Debug.isDebugBuild) Debug.Log(string.Format("Ignoring leaderboard entries for {0} ({1}) that don't belong to current leaderboard: {2}({3}).", forLeaderboard, forFilter, m_eCurrentLeaderboard, m_CurrentFilter));
		}
	}

	void UpdateLeaderboardFromEntries(LeaderboardTypes.LeaderboardEntry[] entries)
	{
		// Null or empty results also clear the cache, so the next RefreshBoard downloads again
		// rather than reusing an empty list.
		if(entries == null || entries.Length == 0)
		{
			SetStatusString("No results to display.");
			m_EntryCache = null;
			ClearLeaderboard();
			return;
		}

		SetStatusString(null);
		if(m_EntryCache == null)
		{
			m_EntryCache = new LeaderboardEntryCache();
		}
		m_EntryCache.filterType   = m_CurrentFilter;
		m_EntryCache.forLeaderboard = m_eCurrentLeaderboard;
		m_EntryCache.m_Entries        = entries;

		// Only the first NUM_ENTRIES entries are drawn; rows beyond the entry count are left as
		// they were, and StateChanged has already set them to dashes before a download.
		for(int i = 0, len = Mathf.Min(NUM_ENTRIES, m_EntryCache.m_Entries.Length); i < len; i++){
			LeaderboardTypes.LeaderboardEntry entry = m_EntryCache.m_Entries[i];

			if (entry.Equals(null) || RankTextSelected == null || NameTextSelected == null || CarTextSelected == null || ScoreTextSelected == null) {
				print ("NULL ERROR");
				break;
			}

			// The "#,#" format groups thousands, so 1234 shows as "1,234", but a zero prints as an
			// empty string, which is why a zero score is handled separately below.
			RankTextSelected[i].text  = "" + LimitTextLength(entry.rank.ToString("#,#"), 7);
			NameTextSelected[i].text  = "" + LimitTextLength(entry.platformUserName, 16);
			CarTextSelected[i].text   = "" + LimitTextLength(PlayerManager.GetCurrentCarString(entry.scoreDetails), 16);

			if (entry.score == 0) {
				ScoreTextSelected[i].text = "0 pts";
			} else {
				ScoreTextSelected[i].text = "" + LimitTextLength(entry.score.ToString ("#,#"), 11) + " pts";
			}
		
			RankTextDeSelected[i].text  = "" + LimitTextLength(entry.rank.ToString("#,#"), 7);
			NameTextDeSelected[i].text  = "" + LimitTextLength(entry.platformUserName, 16);
			CarTextDeSelected[i].text   = "" + LimitTextLength(PlayerManager.GetCurrentCarString(entry.scoreDetails), 16);
		
			if (entry.score == 0) {
				ScoreTextDeSelected[i].text = "0 pts";
			} else {
				ScoreTextDeSelected[i].text = "" + LimitTextLength(entry.score.ToString ("#,#"), 11) + " pts";
			}

			// The replay icon follows whether the cached entry at the same index has non-empty
			// replayInfo.
			if (EntryHasReplay (i)) {
				this.ReplayEnabledSelected [i].enabled = true;
				this.ReplayDisabledSelected [i].enabled = false;
				this.ReplayEnabledDeSelected [i].enabled = true;
				this.ReplayDisabledDeSelected [i].enabled = false;
			} else {
				this.ReplayEnabledSelected [i].enabled = false;
				this.ReplayDisabledSelected [i].enabled = true;
				this.ReplayEnabledDeSelected [i].enabled = false;
				this.ReplayDisabledDeSelected [i].enabled = true;
			}

		}
	}

	public void OnScoreUploaded(bool newBestScore)
	{
		// Only a new best changes the board. The cache is dropped, a visible board downloads
		// again, and the player's rank and count are fetched again with forceDownload.
		if (newBestScore) {
			if(Debug.isDebugBuild) Debug.Log("New score uploaded, refreshing rank/score data...");
			SetScoreOutOfDate();	// We need to redownload because our score has changed. Set the score out of date so we can do that later.
			if(LeaderboardScreenIsActive)
			{
				RefreshBoard(true);
			}
			UpdateRankAndLeaderboardCountInfo(m_eCurrentLeaderboard, true);
		}
	}

	public void OnGhostUploaded()
	{
		if (this == null) {
			Debug.Log("OnGhostUploaded called on null LeaderoardScreenUpdator!");
			return;
		}
		Debug.Log("Ghost uploaded to leaderboard");
		GameMessageDisplay.AddMessage("Replay uploaded to Leaderboard.");
		SetScoreOutOfDate();	// We need to redownload because our score has changed. Set the score out of date so we can do that later.
		if(LeaderboardScreenIsActive)
		{
			RefreshBoard(true);
		}

		// Each link of the chain is checked before the pregame screen is notified; if any is null,
		// only a log line is written.
		if (GameEntryPoint.levelManager != null && GameEntryPoint.levelManager.screenManager != null && GameEntryPoint.levelManager.screenManager.pregameScreen != null) {
			GameEntryPoint.levelManager.screenManager.pregameScreen.NotifyGhostUploaded ();
		} else {
			Debug.Log("Couldn't update pre-game screen ghost!");
		}
	}

	public void OnGhostUploadFailed(string error)
	{
		Debug.Log("Ghost upload failed:" + error);
	}
		
	public void SetCurrentLeaderboardByName (Leaderboard leaderboardEnum)
	{
		m_eCurrentLeaderboard = leaderboardEnum;
	}

	/// <summary>
	/// Maps 0, 1 and 2 to AroundUser, Friends and Global. Any other index keeps the current filter
	/// but still clears the rows and downloads again.
	/// </summary>
	public void DecrementLeaderboardRequestType(int index) {
		if (index == 0) {
			m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.AroundUser;
		} else if (index == 1) {
			m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.Friends;
		} else if (index == 2) {
			m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.Global;
		}

		print (m_CurrentFilter);

		StateChanged ();
	}

	/// <summary>
	/// Uses the same index-to-filter mapping as DecrementLeaderboardRequestType.
	/// </summary>
	public void IncrementLeaderboardRequestType(int index)
	{
		if(index == 0){
			m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.AroundUser;
		} else if(index == 1){
			m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.Friends;
		} else if(index == 2){
			m_CurrentFilter = LeaderboardTypes.LeaderboardFilter.Global;
		}

		print (m_CurrentFilter);

		StateChanged();
	}

	/// <summary>
	/// Returns false when nothing is cached or when the index is past the cached entries.
	/// </summary>
	public bool EntryHasReplay(int entryIndex)
	{
		if(m_EntryCache != null && m_EntryCache.m_Entries.Length > entryIndex)
		{
			return !string.IsNullOrEmpty(m_EntryCache.m_Entries[entryIndex].replayInfo);
		}
		return false;
	}
	/// <summary>
	/// Returns true only when the cached entry has replay info and a download has started, which
	/// lets the caller pick a sound.
	/// </summary>
	public bool TryDownloadAndPlayReplay(int replayIndex)
	{
		if(m_EntryCache != null && m_EntryCache.m_Entries.Length > replayIndex && !string.IsNullOrEmpty(m_EntryCache.m_Entries[replayIndex].replayInfo))
		{
			StartCoroutine(DownloadAndPlayReplay(m_EntryCache.m_Entries[replayIndex]));
			SetStatusString("Downloading Replay...");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Waits one frame at a time until a platform callback sets finished or the player presses
	/// UICancel. Cancelling only stops the wait; if the data arrives later, OnFetch sees cancelled
	/// and starts no replay, and leaving the leaderboard screen has the same effect.
	/// </summary>
	IEnumerator DownloadAndPlayReplay(LeaderboardTypes.LeaderboardEntry entry)
	{
		bool finished = false;
		bool cancelled = false;

		LeaderboardReplayDownloaded OnFetch = delegate(byte[] replayDataCompressed) 
		{
			if(LeaderboardScreenIsActive && !cancelled)
			{
				ReplayManager.ReplayData rd = ReplayManager.GetReplayDataFromCompressedBuffer(replayDataCompressed);
				if(rd != null)
				{
					bool success = ReplayManager.Instance().StartReplayFromReplayData(rd);
					if(!success)
					{
						GameMessageDisplay.AddMessage("Replay data was corrupt, couldn't start replay.");
						SetStatusString(null);
					}
				}
				else
				{
					GameMessageDisplay.AddMessage("Replay data was corrupt, couldn't start replay.");
					SetStatusString(null);
				}
			}
			finished = true;
		};
		PlatformAPIFailed OnFail = delegate (string failMsg) 
		{
			Debug.Log("Couldn't start replay. Reason: " + failMsg);
			GameMessageDisplay.AddMessage("Couldn't load replay:\n" + failMsg);
			SetStatusString(null);
			finished = true;
		};
		Platform.Get().DownloadReplayForLeaderboardEntry(m_eCurrentLeaderboard, entry, OnFetch, OnFail);


		while(!finished && !cancelled)
		{
			yield return null;

			if (Rewired.ReInput.players.GetPlayer (0).GetButtonDown ("UICancel"))
			{
				Debug.Log("Cancelling replay download..");
				cancelled = true;
				SetStatusString(null);
			}

		}
	}

	public bool CacheOutOfDate()
	{
		// The cache is stale if it is missing or was filled for a different board or filter than
		// the current one.
		if(m_EntryCache == null || m_EntryCache.forLeaderboard != m_eCurrentLeaderboard || m_EntryCache.filterType != m_CurrentFilter)
		{
			return true;
		}
		return false;
	}

	public void SetScoreOutOfDate()
	{
		m_EntryCache = null;
	}

	/// <summary>
	/// Clears the rows and the cache before the request, so stale rows never show while loading.
	/// The reply is matched against the current board and filter in OnScoresDownloaded_Internal.
	/// </summary>
	public void StateChanged ()
	{
		if(Debug.isDebugBuild) Debug.Log("Updating Leaderboard screen from platform download");


		// Clear any cached leaderboard entries we have
		ClearLeaderboard();
		m_EntryCache = null;

		SetStatusString("loading...");
		
		Debug.Log(string.Format("LeaderboardScreenUpdater: Fetching scores: {0}({1})", m_eCurrentLeaderboard, m_CurrentFilter));
		Platform.Get().GetLeaderboardEntries(m_eCurrentLeaderboard, m_CurrentFilter, OnScoresDownloaded, OnScoresDownloadFailed);
	}

	private void SetStatusString(string status)
	{
		// A non-empty status shows the status panel and hides the entry rows, while null or empty
		// does the reverse.
		bool isActive = (!string.IsNullOrEmpty(status));

		statusParent.SetActive(isActive);
		entriesParent.SetActive(!isActive);

		statusUIText.text = status;
	}

	/// <summary>
	/// Chains two requests. An OnlyMe fetch stores the player's score and rank from the first
	/// entry, and then the total entry count is requested. The network is skipped when rank and
	/// count are both known, unless forceDownload is set.
	/// </summary>
	public void UpdateRankAndLeaderboardCountInfo(Leaderboard forLeaderboard, bool forceDownload = false)
	{
		if(Debug.isDebugBuild) Debug.Log("UpdateRankAndLeaderboardCountInfo. forceDownload: " + forceDownload);

		int boardIDX = (int)forLeaderboard;

		// Fetch the total count of entries on the leaderboard
		PlatformAPISuccessWithResult <int> onFetchedNumEntries = delegate (int entries) 
		{
			m_KnownCountPerLeaderboard[boardIDX] = entries;
		};

		PlatformAPIFailed failedCount = delegate (string msg) 
		{
		};

		// Callback for when we've fetched local rank/score
		LeaderboardEntriesFetched onDownloadedScores = delegate(LeaderboardTypes.LeaderboardEntry[] entries, Leaderboard forboard, LeaderboardTypes.LeaderboardFilter forFilter)
		{
			Debug.Log("AD: onDownloadedScores");
			// Results for another board leave the rank and score alone, but the count request
			// below still runs.
			if(entries.Length > 0 && (int)forboard == boardIDX)
			{
				if (forFilter == LeaderboardTypes.LeaderboardFilter.OnlyMe || forFilter == LeaderboardTypes.LeaderboardFilter.AroundUser)
				{
					if(Debug.isDebugBuild) Debug.Log("Updated personal score and rank: " + entries[0].score + "," + entries[0].rank);
					m_KnownBestScoresPerLeaderboard[boardIDX] = entries[0].score;
					m_KnownRankPerLeaderboard[boardIDX]       = entries[0].rank;
				}
			}

			Platform.Get().GetNumberOfEntriesInLeaderboard(forLeaderboard, onFetchedNumEntries, failedCount);
		};

		// Callback for failure to retrieve local rank/score
		PlatformAPIFailed onDownloadedScoresParseFailed = delegate (string error)
		{
			Debug.Log("Couldn't update rank from leaderboard: " + error);
			GameMessageDisplay.AddMessage("Couldn't update rank:\n" + error);
		};


		// A zero rank or count means unknown; for example, a board with a stored rank of 5 and a
		// count of 120 is skipped unless forceDownload is true.
		if(forceDownload || m_KnownRankPerLeaderboard[boardIDX] == 0 || m_KnownCountPerLeaderboard[boardIDX] == 0)
		{
			Debug.Log("Here");
			Platform.Get().GetLeaderboardEntries(forLeaderboard, LeaderboardTypes.LeaderboardFilter.OnlyMe, onDownloadedScores, onDownloadedScoresParseFailed);
		}
	}


	/// <summary>
	/// Returns 0 until a download has filled the slot for that board.
	/// </summary>
	public int GetRank(Leaderboard forLeaderboard)
	{
		return m_KnownRankPerLeaderboard[(int)forLeaderboard];
	}

	public int GetLeaderboardCount(Leaderboard forLeaderboard)
	{
		return m_KnownCountPerLeaderboard[(int)forLeaderboard];
	}

	public int GetBestScore(Leaderboard forLeaderboard)
	{
		return m_KnownBestScoresPerLeaderboard[(int)forLeaderboard];
	}
}

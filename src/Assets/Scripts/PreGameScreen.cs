/*
 * Runs the screen shown around a round: it shows mode, track, last score, personal best and
 * leaderboard rank, starts a round from the pre-game state, plays the slowed-down game-over
 * sequence, and fetches ghost replays for the chosen filter. Retrying after game over reloads the
 * scene with the static IsReloadingEventScene set, and the new instance's Start sees it and calls
 * Play at once, skipping the countdown. The static HasPlayedOneGame and LastPlayScore outlive that
 * reload and select post-game navigation and score text until NotifyExitingEvent clears them.
 * Ghost fetch callbacks are static and reach the live instance through GameEntryPoint.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using Rewired;
using Rewired.ControllerExtensions;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PreGameScreen : MonoBehaviour {
	Text gameModeText;
	Text trackTitleText;
	GameObject guiCamera;

	RawImage fadeImage;

	/// <summary>
	/// Last rank, entry count and best score seen by Update; a change in any of them triggers
	/// SetScores.
	/// </summary>
	private int GlobalLeaderboardRank;
	private int GlobalLeaderboardCount;
	private int GlobalBestScore;

	LeaderboardScreenUpdater leaderboard;

	public EventChallengeDisplayer eventChallengeDisplayer;

	private Text ScoreText;
	private Text PersonalBestText;
	private Text RankText;

	private GameObject PreGameNavigationGameObject;
	private GameObject PostGameNavigationGameObject;
	private GameObject FirstSelectedObject;
	private GameObject PostGameFirstSelectedObject;

	private GameObject WrongDirectionSystem;
	private GameObject WrongDirectionWarningOverlay;

	/// <summary>
	/// Whether ToggleNavigation has already shown a navigation set, so a repeated show does not
	/// reset the selection.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Set by Play on game over and read by the reloaded scene; Start clears it after use, and
	/// while it is true UpdateGhostData and SetScores return early.
	/// </summary>
	public static bool IsReloadingEventScene;

	/// <summary>
	/// Static so these survive the scene reload used for retries.
	/// </summary>
	static private bool HasPlayedOneGame = false;
	static private bool PlayingReplay = false;
	static private int LastPlayScore = 0;

	private LeaderboardTypes.GhostCarFilterType ghostFilter;
	public LeaderboardTypes.GhostCarFilterType GhostFilterCurrent { get { return ghostFilter;}}

	private BlurOptimized cameraBlur;

	private Leaderboard currentLeaderboard;

	/// <summary>
	/// Static because GhostFetchFailed is static and needs the indicator without an instance.
	/// </summary>
	private static ShowGhostDownloadStatus showGhostDownloadStatus;

	void Start () {
		guiCamera = GameObject.Find("PreGameScreens/Camera");
		
		PreGameNavigationGameObject = GameObject.Find("PreGame/Navigation");
		PostGameNavigationGameObject = GameObject.Find("PreGame/PostGameNavigation");

		FirstSelectedObject = GameObject.Find("PreGame/Navigation/Play");
		PostGameFirstSelectedObject = GameObject.Find("PreGame/PostGameNavigation/Retry");

		WrongDirectionSystem = GameObject.Find("Waypoints");
		WrongDirectionWarningOverlay = GameObject.Find("WarningGameOverlay");

		gameModeText = GameObject.Find("PreGame/LevelInfo/GameMode").GetComponent<Text>();
		trackTitleText = GameObject.Find("PreGame/LevelInfo/TrackName").GetComponent<Text>();

		GlobalLeaderboardRank = 0;

		leaderboard = GameObject.Find ("LeaderboardManager").GetComponent<LeaderboardScreenUpdater>();

		eventChallengeDisplayer = new EventChallengeDisplayer();

		ScoreText = transform.Find("ScoreInfo/Score/Value").GetComponent<Text>();
		PersonalBestText = transform.Find("ScoreInfo/PersonalBest/Value").GetComponent<Text>();
		RankText = transform.Find("ScoreInfo/Rank/Value").GetComponent<Text>();

		showGhostDownloadStatus = transform.GetComponent<ShowGhostDownloadStatus>();

		// Dash placeholders stay until SetScores has something to show.
		ScoreText.text =
		PersonalBestText.text =
		RankText.text = "-";

		isActive = false;

		cameraBlur = Camera.main.GetComponent<BlurOptimized>();
		cameraBlur.enabled = false;

		// Both saved values are cast straight to enums, each defaulting to its zero value.
		currentLeaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
		ghostFilter = (LeaderboardTypes.GhostCarFilterType)SaveGame.GetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, 0);
		
		// Runs before the branch below, so texts and ghost requests are set up in every case.
		Refresh();

		if (GameStates.currentState == GameStates.CURRENT_STATE.REPLAY) {
			if (ReplayManager.Instance().HasRecordingOrReplay()) {
				StartReplay();
			} else {
				Debug.LogError("PreGameScreen in replay mode, but replay manager doesn't have recording!");
			}
		} else if (IsReloadingEventScene) {
			// Play only does its work when the game state is PREGAME. IsReloadingEventScene is
			// still true here, which makes it skip the countdown, and it is cleared right after.
			Play();
		} else {
			// Update leaderboard info in case nothing else loads it (eg if we don't have ghost data).
			leaderboard.UpdateRankAndLeaderboardCountInfo(currentLeaderboard, true);
		}
		IsReloadingEventScene = false;
	}

	/// <summary>
	/// Rebuilds ghost state, info texts and score texts, then tells the challenge displayer whether
	/// a round has been played.
	/// </summary>
	public void Refresh() {
		UpdateGhostData();
		SetInfo();
		SetScores();

		eventChallengeDisplayer.Refresh(PreGameScreen.HasPlayedOneGame);
	}

	void SetInfo() {
		if(gameModeText != null && trackTitleText != null) {
			// The saved mode defaults to gymkhana; each case fills both screen texts and the pause
			// overlay, and an unknown mode leaves all of them unchanged.
			switch(SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.MODE_GYMKHANA)) {
			case (int)GameMode.MODE_DRIFT:
				gameModeText.text =  "drift";
				trackTitleText.text = LevelData.getDriftTrackString();
				GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText("Drift", LevelData.getDriftTrackString());
				break;
			case (int)GameMode.MODE_GYMKHANA:
				gameModeText.text = "driftkhana";
				trackTitleText.text = LevelData.getGymkhanaTrackString();
				GameObject.Find ("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText("Driftkhana", LevelData.getGymkhanaTrackString());
				break;
			case (int)GameMode.MODE_GYMKHANA_MOUNTAIN:
				gameModeText.text = "mtn drift";
				trackTitleText.text = LevelData.getMtnDriftTrackString();
				GameObject.Find ("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText("mtn drift", LevelData.getMtnDriftTrackString());
				break;
			case (int)GameMode.MODE_GYMKHANA_TUTORIAL:
				gameModeText.text = "tutorial";
				trackTitleText.text = LevelData.getTutorialTrackString();
				GameObject.Find ("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText("tutorial", LevelData.getTutorialTrackString());
				break;
			case (int)GameMode.MODE_GYMKHANA_TOKYO:
				gameModeText.text = "tutorial";
				trackTitleText.text = LevelData.getTutorialTrackString();
				GameObject.Find ("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText("tutorial", LevelData.getTutorialTrackString());
				break;
			case (int)GameMode.MODE_NIGHT_DRIFT:
				gameModeText.text = "midnight drift";
				trackTitleText.text = LevelData.getNightDriftString();
				GameObject.Find ("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText("midnight drift", LevelData.getNightDriftString());
				break;
			default:
				print("unknown game mode");
				break;
			}
		}
	}

	public void OnGameOver() {
		StartCoroutine( GameOverAnimations() );
	}

	public IEnumerator GameOverAnimations() {
		// Read once at the start, so a change during the sequence does not switch the ending
		// branch.
		bool returningToMain = UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay;

		print("Starting GameOverAnimations");

		VibrationSingleton.instance.Pause();

		print("GameOverAnimations - vibration successful");

		if (WrongDirectionSystem != null) {
			WrongDirectionSystem.SetActive (false);
			WrongDirectionWarningOverlay.SetActive(false);
		}

		cameraBlur.enabled = true;
		
		AudioSingleton.instance.PlaySoundEffectOverrideGameState(SoundEffectConstants.UI_BASS_DROP);

		// WaitForSeconds below runs on scaled time. While the scale stays at 0.2, the 0.3 second
		// wait lasts about 1.5 real seconds and the 0.14 second wait about 0.7.
		Time.timeScale = 0.2f;

		GameEntryPoint.levelManager.playerManager.DisableKinematic();

		Debug.Log("timescale slowed");
		
		bool inReplay = ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback;
		// During replay playback the game-over overlay is skipped and the leaderboard is not
		// notified.
		if (!inReplay) {
			yield return (StartCoroutine( GameObject.Find("GameOverOverlay/Canvas").GetComponent<GameOverOverlay>().Show() ));
		}
		yield return new WaitForSeconds(0.3f);

		if (!returningToMain) {
			AutoFade.FadeForFun(999, 0.13f, 0.5f, Color.white);

			if (!inReplay) {
				leaderboard.StateChanged();
			}
		}


		GameObject.Find("GameOverOverlay/Canvas").GetComponent<GameOverOverlay>().DisableOverlay();
		
		yield return new WaitForSeconds(0.14f);
		
		// Normal speed is restored before either leaving or showing navigation.
		Time.timeScale = 1.0f;
		
		Debug.Log("timescale normal");

		if (returningToMain) {
			// Clears the static round state before loading scene 3, so the next visit starts as
			// pre-game.
			NotifyExitingEvent();
			AutoFade.LoadLevel(3, 0.9f, 1f, Color.white);
		} else {
			guiCamera.SetActive (true);

			GameEntryPoint.levelManager.playerManager.MakeKinematic();

			ToggleNavigation(true);

			Refresh();
		}

		print("Finished GameOverAnimations");

	}
	
	/// <summary>
	/// Passing false always hides both navigation sets. Passing true acts only when nothing is
	/// shown yet: it shows the post-game set with Retry selected after a played round, otherwise
	/// the pre-game set with Play selected.
	/// </summary>
	public void ToggleNavigation(bool state)
	{
		if (!state)
		{
			isActive = false;
			PostGameNavigationGameObject.SetActive(state);
			PreGameNavigationGameObject.SetActive(state);
		}
		else if (!isActive && state)
		{
			isActive = true;
			if (HasPlayedOneGame) {
				EventSystem.current.SetSelectedGameObject(PostGameFirstSelectedObject);

				PostGameNavigationGameObject.SetActive(state);
				PreGameNavigationGameObject.SetActive(!state);

			}
			else {
				EventSystem.current.SetSelectedGameObject(FirstSelectedObject);

				PostGameNavigationGameObject.SetActive(!state);
				PreGameNavigationGameObject.SetActive(state);
			}
			
		}
	}

	public void Update() {
		// Polls every frame but rebuilds the texts only when rank, entry count or best score
		// change, so a leaderboard reply or a new personal best shows up without a direct call.
		int rank = leaderboard.GetRank(currentLeaderboard);
		int count = leaderboard.GetKnownLeaderboardNumEntries(currentLeaderboard);
		int best = GameEntryPoint.levelManager.pointsManager.GetPersonalBest();

		if ( rank != GlobalLeaderboardRank || count != GlobalLeaderboardCount || best != GlobalBestScore) {
			GlobalLeaderboardRank = rank;
			GlobalLeaderboardCount = count;
			GlobalBestScore = best;

			SetScores();
		}
	}

	void SetScores() {
        // Skipped during a reload so the scene can go straight into play.
        if (IsReloadingEventScene)
        {
            return;
        }

        // The total is cast to int before the sign check; a negative total falls to the else
        // branch, like a fresh pre-game visit.
        if (HasPlayedOneGame && (int)GameEntryPoint.levelManager.pointsManager.totalPoints >= 0) {
			int score = (int)GameEntryPoint.levelManager.pointsManager.totalPoints;

			// If we have points, save this score, clear value saved when exiting event
			if (score > 0) {
				LastPlayScore = score;
			}
			// If score is 0, it's possible our round just ended without showing the score yet, grab from cache if possible
			else if (score == 0) {
				score = LastPlayScore;
			}

			// Display
			if (score == 0) {
				ScoreText.text = "0 pts";
			} else {
				// The "#,#" format renders zero as an empty string, which is why zero gets its own
				// text above; under a comma-grouping culture 12345 shows as "12,345 pts".
				ScoreText.text = string.Empty + score.ToString("#,#") + " pts";
			}

			// Post game changes
			ShowPostGameUI();
		} else {
			// No round has been played, so no cached score should carry over.
			LastPlayScore = 0;
		}

		if( GlobalBestScore == 0 ) {
			PersonalBestText.text = "-";
		} else {
			PersonalBestText.text = string.Empty + GlobalBestScore.ToString("#,#") + " pts";
		}

		float percent = 0.0f;
		int total = GlobalLeaderboardCount;
		// Percentages appear only for boards with more than 20 entries and a known rank. Smaller
		// boards show the plain rank, and a rank of 0 leaves the text as it was.
		if( total != 0 && total > 20 && GlobalLeaderboardRank != 0) {
			// Values below 1 become 1, values above 95 become 95, values above 5 snap to the
			// nearest multiple of 5, and 1 to 5 is kept. Rank 37 of 200 is 18.5, snapped to 20:
			// "37 | top 20%". Rank 150 of 200 is 75: "150 | lower 25%". Rank 7 of 200 is 3.5, cut
			// to "top 3%".
			percent = 100.0f * ((float)GlobalLeaderboardRank / (float)total);

			if( percent < 1.0f ) {
				percent = 1.0f;
			} else if( percent > 95.0f ) {
				percent = 95.0f;
			} else if( percent > 5.0f ) {
				percent = (int)((percent / 5.0f) + 0.5f) * 5;
			}

			if( percent <= 50.0f ) {
				RankText.text = GlobalLeaderboardRank+ " | top "+(int)percent+"%";
			} else {
				RankText.text = GlobalLeaderboardRank+" | lower "+(int)(100.0f - percent)+"%";
			}

		} else if( GlobalLeaderboardRank > 0 ) {
			// Boards with 20 entries or fewer, e.g. rank 5 of 12, show "# 5".
			RankText.text = "# " + GlobalLeaderboardRank.ToString("#,#");
		}
	}

	private void ShowPostGameUI() {
	}
	
	IEnumerator Countdown() {
		// Waits for the countdown overlay's own coroutine to finish.
		yield return(StartCoroutine(GameObject.Find("CountdownOverlay").GetComponent<CountdownTimer>().Overview()));
	}

	public void Play()
	{
		// Only the pre-game and game-over states do anything; presses during countdown, running or
		// pause are ignored.
		GameStates.CURRENT_STATE curState = GameStates.currentState;

		if (curState == GameStates.CURRENT_STATE.PREGAME) {
			Time.timeScale = 1.0f;

			// Set here so the screen shown after this round uses post-game navigation and score
			// text.
			HasPlayedOneGame = true;

			GameStates.SetState(GameStates.CURRENT_STATE.COUNTDOWN);
			guiCamera.SetActive( false );

			EventChallengeManager.Instance().NotifyEventStarted(GameEntryPoint.levelManager.leaderboardEnum);
			// On a retry reload the countdown is skipped: the state jumps straight to RUNNING and
			// the player starts in first gear.
			if (IsReloadingEventScene) {
				// Skip countdown and go straight into first gear.
				GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);
				StartCoroutine(GameEntryPoint.levelManager.playerManager.StartInFirstGearHack());
			} else {
				StartCoroutine( Countdown() );
			}

			// Called on both paths, after the state has moved past PREGAME.
			ReplayManager.Instance().StartRound();
		}
		else if (curState == GameStates.CURRENT_STATE.COUNTDOWN ||
				 curState == GameStates.CURRENT_STATE.RUNNING  ||
				 curState == GameStates.CURRENT_STATE.PAUSED)
		{
		}
		else if (curState == GameStates.CURRENT_STATE.GAME_OVER)
		{
			// Time scale is global and carries over scene loads, so it is reset before reloading.
			Time.timeScale = 1.0f;
			// The static flag survives the reload; the new instance's Start reads it, calls Play,
			// then clears it.
			IsReloadingEventScene = true;
			AutoFade.LoadLevel(SceneManager.GetActiveScene().buildIndex, 0.01f, 1f, Color.white);
		}
	}

	void StartReplay() {
		guiCamera.SetActive(false);
		ReplayManager.Instance().StartPlayback();
	}

	// Change ghost filter used.
	public void PrevGhostFilter() {
		// Steps back with wrap-around: from the first value, -1 becomes the last value, e.g. 2
		// when the enum has three members. This and NextGhostFilter rely on the enum values
		// running 0 through count minus 1.
		ghostFilter = (LeaderboardTypes.GhostCarFilterType)((int)ghostFilter - 1);

		if (ghostFilter == (LeaderboardTypes.GhostCarFilterType)(-1)) {
			ghostFilter = (LeaderboardTypes.GhostCarFilterType)(Enum.GetValues(ghostFilter.GetType()).Length - 1);
		}

		UpdateGhostData();
	}
	public void NextGhostFilter() {
		ghostFilter = (LeaderboardTypes.GhostCarFilterType)((int)ghostFilter + 1);

		// Stepping past the last value wraps to 0.
		if ((int)ghostFilter == Enum.GetValues(ghostFilter.GetType()).Length) {
			ghostFilter = (LeaderboardTypes.GhostCarFilterType)0;
		}

		UpdateGhostData();
	}

	/// <summary>
	/// forceDownload requests data even when the replay manager already holds ghost data for this
	/// leaderboard and filter.
	/// </summary>
	private void UpdateGhostData(bool forceDownload = false) {
		if (Debug.isDebugBuild) { Debug.Log("Updating ghost data..."); }

		// Note: if we change while fetching, we hide the status. The fetch
		// may still succeed, and we must note if it does.
		if (IsReloadingEventScene) {
			return;
		}

                // Reads the leaderboard from saved settings on each call rather than from the
                // cached field, so a change saved elsewhere is picked up.
                Leaderboard leaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
		if (ghostFilter != LeaderboardTypes.GhostCarFilterType.None) {
			// Any old pending ghost is dropped before a new request, and the result arrives later
			// through GhostFetched or GhostFetchFailed.
			if (!ReplayManager.Instance().HasGhostReplayData(leaderboard, ghostFilter) || forceDownload) {
				ReplayManager.Instance().ClearPendingGhostData();

				// Display.
				showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADING);

				// Fetch ghost data.
				Platform.Get().GetBestReplayForLeaderboard(leaderboard, ghostFilter, GhostFetched, GhostFetchFailed);
			} else {
				// Data is already held, so no indicator is shown.
				showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.HIDDEN);
			}
		} else {
			// Selecting none, just clears data, no download.
			ReplayManager.Instance().SetPendingGhostData(null, leaderboard, LeaderboardTypes.GhostCarFilterType.None);

			showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.HIDDEN);
		}

		// Always reset colors, e.g. they might still be dimmed from pausing during
		// the previous fetch.
		showGhostDownloadStatus.ResetColors();
	}

	/// <summary>
	/// Returns null when any link from GameEntryPoint to the pre-game screen is missing, so a late
	/// download callback finds nothing to update.
	/// </summary>
	static PreGameScreen FindInstance() {
		if (GameEntryPoint.levelManager != null && GameEntryPoint.levelManager.screenManager != null &&
			GameEntryPoint.levelManager.screenManager.pregameScreen != null) {
			return GameEntryPoint.levelManager.screenManager.pregameScreen;
		} else {
			return null;
		}
	}

	static void GhostFetched(Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType type, byte[] replayDataCompressed) {
		PreGameScreen me = FindInstance();

		// Unity's bool check on the instance is also false for a destroyed object.
		if (me) {
			me.GhostFetched_Internal(leaderboard, type, replayDataCompressed);
		}
	}

	private void GhostFetched_Internal(Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType type, byte[] replayDataCompressed) {
                Leaderboard currentLeaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
		// Drops results for a leaderboard or filter that is no longer selected, since the player
		// may have changed either during the download.
		if (leaderboard == currentLeaderboard && ghostFilter == type) {
			ReplayManager.ReplayData data = ReplayManager.GetReplayDataFromCompressedBuffer(replayDataCompressed);
			// A buffer that fails to unpack, or holds one keyframe or fewer, counts as unusable.
			if (data != null && data.keys.Count > 1) {
				if (Debug.isDebugBuild) { Debug.Log("Found ghost data! keyframes: " + data.keys.Count); }
				showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADED);
			} else {
				Debug.LogWarning("Downloaded ghost data from leaderboard entry but couldn't unpack it or keys were 1!");
				GameMessageDisplay.AddMessage("Replay data was corrupted.");
				showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADFAILED);
			}
			// The data goes to the replay manager in either case, along with the leaderboard and
			// filter it was fetched for.
			ReplayManager.Instance().SetPendingGhostData(data, leaderboard, type);
		} else {
			if (Debug.isDebugBuild) { Debug.Log("Ignoring downloaded ghost data because we're in a different leaderboard now"); }
		}
	}

	private static void GhostFetchFailed(string reason) {
		Debug.Log("Couldn't load ghost: " + reason);
		GameMessageDisplay.AddMessage("Error loading ghost:\n" + reason);

		// Uses the static indicator reference; this callback carries no leaderboard or filter to
		// check against the current choice.
		showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADFAILED);
	}

	public void NotifyGhostUploaded() {
		if (Debug.isDebugBuild) { Debug.Log("Ghost uploaded, updating ghost data for local ghost.");}
		// Forces a fresh download so the ghost reflects the run just uploaded.
		UpdateGhostData(true);
	}

	/// <summary>
	/// Resets everything a played round leaves behind in static and replay state;
	/// GameOverAnimations calls it before going back to the menu.
	/// </summary>
	public static void NotifyExitingEvent() {
		HasPlayedOneGame = false;
		LastPlayScore = 0;
		ReplayManager.Instance().ClearPendingGhostData();
		ReplayManager.Instance().ClearRecording();
	}

	/// <summary>
	/// True from the first Play in an event until NotifyExitingEvent.
	/// </summary>
	public static bool IsInPostGame() {
		return PreGameScreen.HasPlayedOneGame;
	}

}

/*
 * Lets the player browse the events of the mode chosen in a companion ModeSelectOptions, showing
 * each event's name and track silhouette, pointing the leaderboard singleton at that event's
 * leaderboard and loading its scene on Play. Start fills, once, four parallel lists per mode,
 * adding entries only for worlds and night events whose unlock flags are set in SaveGame. The
 * inherited index points into the selected mode's lists; Previous, Next and ModeChanged keep it in
 * range through optionListLength and write it to UIStateCache so a later Start can restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//options for driftkhana, drift track, drift endless etc
public class LeaderboardSelectOptions : Option
{
    /// <summary>
    /// Display names per mode; each is filled in step with the scene, image and leaderboard list of
    /// the same mode, so one index refers to the same event in all four.
    /// </summary>
    List<string> TutorialStringList;
    List<string> DriftTrackStringList;
    List<string> DriftkhanaStringList;
    List<string> MtnDriftStringList;
    List<string> NightDriftStringList;

    /// <summary>
    /// Scene indexes that Play loads, parallel to the name lists.
    /// </summary>
    List<int> TutorialSceneList;
    List<int> DriftTrackSceneList;
    List<int> DriftkhanaSceneList;
    List<int> MtnDriftSceneList;
    List<int> NightDriftSceneList;

    /// <summary>
    /// Track silhouettes shown in trackImage, parallel to the name lists.
    /// </summary>
    List<Sprite> TutorialImageList;
    List<Sprite> DriftTrackImageList;
    List<Sprite> DriftkhanaImageList;
    List<Sprite> MtnDriftImageList;
    List<Sprite> NightDriftImageList;

    /// <summary>
    /// Leaderboard enum values stored as int, parallel to the name lists; RefreshLeaderboard casts
    /// them back.
    /// </summary>
    List<int> TutorialLeaderboardEnums;
    List<int> DriftTrackLeaderboardEnums;
    List<int> DriftkhanaLeaderboardEnums;
    List<int> MtnDriftLeaderboardEnums;
    List<int> NightDriftLeaderboardEnums;

    /// <summary>
    /// Supplies selectedMode, which chooses the set of lists used by every lookup here.
    /// </summary>
    public ModeSelectOptions modeSelectOption;
    public Image trackImage;

    /// <summary>
    /// Created with new rather than found in the scene; RefreshChallenges is its only user.
    /// </summary>
    private EventChallengeDisplayer eventChallengeDisplayer;

    public override void Start()
    {
        TutorialStringList   = new List<string>();
        DriftTrackStringList = new List<string>();
        DriftkhanaStringList = new List<string>();
        MtnDriftStringList   = new List<string>();
        NightDriftStringList = new List<string>();

        TutorialSceneList    = new List<int>();
        DriftTrackSceneList  = new List<int>();
        DriftkhanaSceneList  = new List<int>();
        MtnDriftSceneList    = new List<int>();
        NightDriftSceneList  = new List<int>();

        TutorialLeaderboardEnums   = new List<int>();
        DriftTrackLeaderboardEnums = new List<int>();
        DriftkhanaLeaderboardEnums = new List<int>();
        MtnDriftLeaderboardEnums   = new List<int>();
        NightDriftLeaderboardEnums = new List<int>();

        TutorialImageList   = new List<Sprite>();
        DriftTrackImageList = new List<Sprite>();
        DriftkhanaImageList = new List<Sprite>();
        MtnDriftImageList   = new List<Sprite>();
        NightDriftImageList = new List<Sprite>();

        eventChallengeDisplayer = new EventChallengeDisplayer();

        index = 0;
        // Restores the event index saved by Previous, Next or ModeChanged; the saved value may be
        // out of range if the mode has fewer entries now, and RefreshLeaderboard then clamps it.
        if (UIStateCache.EventScreenEventIndex != 0)
        {
            index = UIStateCache.EventScreenEventIndex;
        }

        // The lists must be filled before the refresh calls below, which index into them.
        InitLevels();

        RefreshLeaderboard();
        RefreshChallenges();
        // Sets optionListLength for the current mode; the two refreshes above do not read it.
        RefreshOptionListLength();

        base.Start();
    }

    /// <summary>
    /// Builds all per-mode lists from scratch in a fixed order, so list positions follow unlock
    /// order, not track numbers; with every world unlocked, the drift track list runs 1, 5, 4, 6,
    /// 2, 3, 7, 8, 9, 10. Calling it twice would add every entry again.
    /// </summary>
    private void InitLevels()
    {
        //tutorial track
        {
            // Tutorial tracks 1 to 3 and drift tracks 1 and 5 are added with no unlock check, so
            // those two lists are never empty.
            TutorialStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Tutorial_1]);
            TutorialLeaderboardEnums.Add((int)Leaderboard.Drift_Tutorial_1);
            TutorialSceneList.Add((int)SceneIndexes.TUTORIAL_TRACK_1);
            TutorialImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/TUT1"));

            TutorialStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Tutorial_2]);
            TutorialLeaderboardEnums.Add((int)Leaderboard.Drift_Tutorial_2);
            TutorialSceneList.Add((int)SceneIndexes.TUTORIAL_TRACK_2);
            TutorialImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/TUT2"));

            TutorialStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Tutorial_3]);
            TutorialLeaderboardEnums.Add((int)Leaderboard.Drift_Tutorial_3);
            TutorialSceneList.Add((int)SceneIndexes.TUTORIAL_TRACK_3);
            TutorialImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/TUT3"));
        }

        //drift track 1
        {
            {
                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_1]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_1);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_1);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT1"));

                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_5]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_5);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_5);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT5"));
            }

            // The world 1 night event needs only its own flag; the night events of worlds 2 to 5
            // also need their world to be unlocked.
            if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 0) == 1)
            {
                NightDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Night_Drift_Track_1]);
                NightDriftLeaderboardEnums.Add((int)Leaderboard.Night_Drift_Track_1);
                NightDriftSceneList.Add((int)SceneIndexes.NEON_DRIFT_WORLD_1);
                NightDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/ND1"));
            }
        }

        //world 2 unlocked
        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            // The two driftkhana tutorials join the end of the tutorial list, after the three base
            // tutorials, at positions 3 and 4.
            TutorialStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Tutorial_1]);
            TutorialLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Tutorial_1);
            TutorialSceneList.Add((int)SceneIndexes.DRIFTKHANA_TUTORIAL_2_1);
            TutorialImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA2"));

            TutorialStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Tutorial_2]);
            TutorialLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Tutorial_2);
            TutorialSceneList.Add((int)SceneIndexes.DRIFTKHANA_TUTORIAL_2_2);
            TutorialImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA2"));

            //drift track
            {
                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_4]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_4);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_4);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT4"));

                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_6]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_6);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_6);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT6"));
            }

            //drift khana
            {
                // The driftkhana list stays empty until world 2 is unlocked or the game is
                // completed.
                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_1]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_1);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_1);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA1"));

                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_2]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_2);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_2);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA2"));
            }

            //night event
            if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, 0) == 1)
            {
                NightDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Night_Drift_Track_2]);
                NightDriftLeaderboardEnums.Add((int)Leaderboard.Night_Drift_Track_2);
                NightDriftSceneList.Add((int)SceneIndexes.NEON_DRIFT_WORLD_2);
                NightDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/ND2"));
            }
        }

        //world 3 unlocked
        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            //drift track
            {
                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_2]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_2);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_2);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT2"));

                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_3]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_3);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_3);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT3"));
            }

            //drift khana
            {
                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_3]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_3);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_3);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA3"));

                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_4]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_4);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_4);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA4"));
            }

             //night event
            if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, 0) == 1)
            {
                NightDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Night_Drift_Track_3]);
                NightDriftLeaderboardEnums.Add((int)Leaderboard.Night_Drift_Track_3);
                NightDriftSceneList.Add((int)SceneIndexes.NEON_DRIFT_WORLD_3);
                NightDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/ND3"));
            }
        }

        //world 4 unlocked
        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            //drift track
            {
                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_7]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_7);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_7);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT7"));

                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_8]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_8);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_8);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT8"));
            }
            


            //driftkhana
            {
                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_5]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_5);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_5);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA5"));

                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_6]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_6);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_6);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA6"));
            }

            //mountain drift challenge
            {
                {
                    // Driftkhana track 9 goes into the driftkhana list here, before tracks 7 and 8
                    // from world 5, so the full list order is 1, 2, 3, 4, 5, 6, 9, 7, 8.
                    DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_9]);
                    DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_9);
                    DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_9);
                    DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA9"));
                }

                // The mountain list stays empty until world 4 is unlocked or the game is
                // completed.
                MtnDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Mountain_Drift_Track_1]);
                MtnDriftLeaderboardEnums.Add((int)Leaderboard.Mountain_Drift_Track_1);
                MtnDriftSceneList.Add((int)SceneIndexes.MTN_DRIFT_1);
                MtnDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/MTNDT1"));

                MtnDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Mountain_Drift_Track_2]);
                MtnDriftLeaderboardEnums.Add((int)Leaderboard.Mountain_Drift_Track_2);
                MtnDriftSceneList.Add((int)SceneIndexes.MTN_DRIFT_2);
                MtnDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/MTNDT2"));
            }

            //night event
            if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, 0) == 1)
            {
                NightDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Night_Drift_Track_4]);
                NightDriftLeaderboardEnums.Add((int)Leaderboard.Night_Drift_Track_4);
                NightDriftSceneList.Add((int)SceneIndexes.NEON_DRIFT_WORLD_4);
                NightDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/ND4"));
            }
        }

        //world 5 unlocked
        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            //drift track
            {
                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_9]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_9);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_9);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT9"));

                DriftTrackStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Drift_Track_10]);
                DriftTrackLeaderboardEnums.Add((int)Leaderboard.Drift_Track_10);
                DriftTrackSceneList.Add((int)SceneIndexes.DRIFT_TRACK_WORLD_10);
                DriftTrackImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DT10"));
            }
           

            //driftkhana
            {
                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_7]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_7);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_7);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA7"));

                DriftkhanaStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_8]);
                DriftkhanaLeaderboardEnums.Add((int)Leaderboard.Driftkhana_Track_8);
                DriftkhanaSceneList.Add((int)SceneIndexes.DRIFTKHANA_TRACK_8);
                DriftkhanaImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/DA8"));
            }

            //mountain drift challenge
            {

                MtnDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Mountain_Drift_Track_3]);
                MtnDriftLeaderboardEnums.Add((int)Leaderboard.Mountain_Drift_Track_3);
                MtnDriftSceneList.Add((int)SceneIndexes.MTN_DRIFT_3);
                MtnDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/MTNDT3"));

                MtnDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Mountain_Drift_Track_4]);
                MtnDriftLeaderboardEnums.Add((int)Leaderboard.Mountain_Drift_Track_4);
                MtnDriftSceneList.Add((int)SceneIndexes.MTN_DRIFT_4);
                MtnDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/MTNDT4"));
            }

            //night event
            if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, 0) == 1)
            {
                NightDriftStringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Night_Drift_Track_5]);
                NightDriftLeaderboardEnums.Add((int)Leaderboard.Night_Drift_Track_5);
                NightDriftSceneList.Add((int)SceneIndexes.NEON_DRIFT_WORLD_5);
                NightDriftImageList.Add(Resources.Load<Sprite>("Textures/TrackSilhouettes/ND5"));
            }
        }
    }

    public override void Previous()
	{
        // Refreshed first because the mode may have changed since the last step, which changes
        // which list the bounds come from.
        RefreshOptionListLength();

		// optionListLength > 0 blocks movement in lists with one entry (0) or none (-1); with 3
		// entries it is 2 and index moves within 0 to 2.
		if (optionListLength > 0 && index > 0 )
		{	
			index--;
			UpdateOptionTextAndArrows ();

		    RefreshLeaderboard();
            RefreshChallenges();
		}

		// Written even when the index did not move, so the cache matches the current selection.
		UIStateCache.EventScreenEventIndex = index;

		StartCoroutine(WaitToSetSelectedGameObject());
	}

	public override void Next()
	{
	    RefreshOptionListLength();

        // Same bounds as Previous; stepping past the last entry does nothing except refocus.
        if (optionListLength > 0 && index < optionListLength)
        {	
			index++;
			UpdateOptionTextAndArrows ();

            RefreshLeaderboard();
            RefreshChallenges();
	    }

	    UIStateCache.EventScreenEventIndex = index;
		StartCoroutine(WaitToSetSelectedGameObject());
	}

	public override void Save()
    {
		//nothing
	}

    /// <summary>
    /// Indexes the selected mode's lists without a bounds check, so index must already be valid for
    /// that mode; for an unknown mode the name stays empty and the sprite is left as it was.
    /// </summary>
    public override void UpdateOptionTextAndArrows()
    {
        string name = string.Empty;

        switch (modeSelectOption.selectedMode)
        {
            case GameModes.TUTORIAL:
                name = TutorialStringList[index];
                trackImage.sprite = TutorialImageList[index];
                break;
            case GameModes.DRIFT_TRACK:
                name = DriftTrackStringList[index];
                trackImage.sprite = DriftTrackImageList[index];
                break;
            case GameModes.DRIFTKHANA:
                name = DriftkhanaStringList[index];
                trackImage.sprite = DriftkhanaImageList[index];
                break;
            case GameModes.MTN_DRIFT:
                name = MtnDriftStringList[index];
                trackImage.sprite = MtnDriftImageList[index];
                break;
            case GameModes.NEON_NIGHTS:
                name = NightDriftStringList[index];
                trackImage.sprite = NightDriftImageList[index];
                break;
            default:
                print("unknown mode");
                break;
        }

        // The sprite is tinted black whatever its colors, so only its outline shows.
        trackImage.color = Color.black;

        // Both the Selected and DeSelected children get the same name, so the label reads the same
        // whether or not the option has focus.
        parentGameobject.transform.Find("Selected/Label").GetComponent<Text>().text = name;
        parentGameobject.transform.Find("DeSelected/Label").GetComponent<Text>().text = name;

        UpdateArrows();
    }

    private void RefreshLeaderboard()
    {
        var leaderboardScreen = LeaderboardScreenUpdater.Instance();
        // Without the leaderboard singleton the method logs, shows a message to the player and
        // skips the update; index stays as it was.
        if (!leaderboardScreen)
        {
            Debug.LogError("no LeaderboardScreenUpdator instance in LeaderboardSelectOptions!");
            GameMessageDisplay.AddMessage("Internal error. Please send log to developer.");
            return;
        }

        List<int> enumList = null;
        switch (modeSelectOption.selectedMode)
        {
            case GameModes.TUTORIAL:
                enumList = TutorialLeaderboardEnums;
                break;
            case GameModes.DRIFT_TRACK:
                enumList = DriftTrackLeaderboardEnums;
                break;
            case GameModes.DRIFTKHANA:
                enumList = DriftkhanaLeaderboardEnums;
                break;
            case GameModes.MTN_DRIFT:
                enumList = MtnDriftLeaderboardEnums;
                break;
            case GameModes.NEON_NIGHTS:
                enumList = NightDriftLeaderboardEnums;
                break;
            default:
                print("unknown mode");
                break;
        }

        if (enumList != null)
        {
            if (index < 0 || enumList.Count <= index)
            {
                Debug.LogError("Invalid index in LeaderboardSelectOptions: " + index + " mode: " + modeSelectOption.selectedMode);
                GameMessageDisplay.AddMessage("Internal error. Please send log to developer.");

                // Brings index into 0 to Count - 1 and keeps it in the field; for example, index 5
                // with 3 entries becomes 2.
                index = Mathf.Clamp(index, 0, enumList.Count - 1);
            }

            // The stored int is cast back to Leaderboard to choose the board the screen shows.
            var enumVal = (Leaderboard)enumList[index];
            leaderboardScreen.SetCurrentLeaderboardByName(enumVal);
        }
    }

    private void RefreshChallenges()
    {
        // Runs for every change of event, after the leaderboard has been pointed at the new one.
        eventChallengeDisplayer.Refresh(false);
    }
	
    //true if successful
    //false if mode is unknown
    private bool RefreshOptionListLength()
    {
        switch (modeSelectOption.selectedMode)
        {
            case GameModes.TUTORIAL:
                optionListLength = TutorialStringList.Count - 1;
                break;
            case GameModes.DRIFT_TRACK:
                optionListLength = DriftTrackStringList.Count - 1;
                break;
            case GameModes.DRIFTKHANA:
                optionListLength = DriftkhanaStringList.Count - 1;
                break;
            case GameModes.MTN_DRIFT:
                optionListLength = MtnDriftStringList.Count - 1;
                break;
            case GameModes.NEON_NIGHTS:
                print(NightDriftStringList.Count);
                optionListLength = NightDriftStringList.Count - 1;
                break;
            default:
                print("ERROR: unknown game mode");
                return false;
        }

        return true;
    }

    /// <summary>
    /// Lists differ in length between modes, so the index goes back to 0 (the cache too) before the
    /// label and leaderboard are refreshed; nothing happens for an unknown mode.
    /// </summary>
    public void ModeChanged()
    {
        if (RefreshOptionListLength())
        {
            index = 0;
            UIStateCache.EventScreenEventIndex = 0;

            UpdateOptionTextAndArrows();

            RefreshLeaderboard();
            RefreshChallenges();
        }
    }

    /// <summary>
    /// Reads the scene for the current mode and index; for an unknown mode it returns without
    /// loading anything.
    /// </summary>
    public void Play()
    {
        int sceneIndex = 0;

        switch (modeSelectOption.selectedMode)
        {
            case GameModes.TUTORIAL:
                sceneIndex = TutorialSceneList[index];
                break;
            case GameModes.DRIFT_TRACK:
                sceneIndex = DriftTrackSceneList[index];
                break;
            case GameModes.DRIFTKHANA:
                sceneIndex = DriftkhanaSceneList[index];
                break;
            case GameModes.MTN_DRIFT:
                sceneIndex = MtnDriftSceneList[index];
                break;
            case GameModes.NEON_NIGHTS:
                sceneIndex = NightDriftSceneList[index];
                break;
            default:
                print("ERROR: unknown game mode");
                return;
        }

        // Sets this UIStateCache flag before the scene load starts.
        UIStateCache.SpawnInMainMenuEventList = true;
        // Loads the chosen scene through AutoFade, passing white as the color.
        AutoFade.LoadLevel(sceneIndex, 0.9f, 1f, Color.white);
    }

}

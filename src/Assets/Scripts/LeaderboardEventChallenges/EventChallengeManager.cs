/*
 * Tracks optional per-event challenges in a driving game: challenge definitions are read from an
 * XML TextAsset, gameplay statistics are gathered during a run, and each challenge is marked
 * complete once its goal is met, with completion flags persisted through SaveGame. Instance()
 * lazily builds the singleton from a Resources prefab and parses the definitions once.
 * NotifyEventStarted selects the event, creates fresh per-run counters and loads saved flags;
 * Update and the Notify* methods then fill those counters while the game is running, and Update
 * re-checks every incomplete challenge each frame. NotifyEventEnded marks the round finished, runs
 * one last Update so finish-only challenges can pass, saves the flags and checks achievements and
 * hints. During replay playback nothing is counted or saved.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class EventChallengeManager : MonoBehaviour
{
	/// <summary>
	/// Singleton created on first Instance() call and kept across scene loads.
	/// </summary>
	private static EventChallengeManager instance;
	/// <summary>
	/// XML parsed by LoadData into challengeDefinitions; if it is unassigned or fails to parse, an
	/// empty definition set is used and every event lookup returns null.
	/// </summary>
	public TextAsset itemDefs;

    private EventDef currentEvent;
    /// <summary>
    /// Parallel to currentEvent.challenge by index: entry i is true once challenge i is complete,
    /// either from the save or during this run.
    /// </summary>
    private List<bool> currentEventCompletionStates;
    /// <summary>
    /// Counters for the run in progress; null when the started event has no definition, which turns
    /// every Notify method and the progress text into no-ops.
    /// </summary>
    private EventInstanceData currentEventData;
    /// <summary>
    /// Set by NotifyEventEnded; finish-only challenge types (vehicle, full throttle, track time)
    /// can only pass once this is true.
    /// </summary>
    private bool roundFinished;
    /// <summary>
    /// True from NotifyEventStarted until NotifyEventEnded has saved; Update counts nothing while
    /// it is false.
    /// </summary>
    private bool challengesActive;

    /// <summary>
    /// A frame whose throttleInput is below 0.85 counts as a frame not at full throttle.
    /// </summary>
    private static float FULL_THROTTLE_THRESHOLD = 0.85f;
    /// <summary>
    /// Fewer than 10 such frames still passes the full-throttle challenges; the frames are counted
    /// per Update, so the allowance in seconds depends on frame rate.
    /// </summary>
    private static int FULL_THROTTLE_GRACE_FRAMES = 10;

    /// <summary>
    /// XmlSerializer matches the XML "type" attribute against these member names, so renaming a
    /// member breaks existing definition files.
    /// </summary>
    public enum EventChallengeType
    {
        score,
        multiplier,
        clipping_points,
        bonus_blocks,
        spin_zones,
        donuts,
        clipping_point_bonus,
        clipping_point_bonus_total,
        score_no_collisions,
        drift_time_total,
        drift_time_single,
        num_drifts,
        handbrake_uses,
        score_no_handbrake,
        fall_into_water,
        use_x_vehicle,
        complete_full_throttle,
        full_throttle_with_points,
        track_time,
        track_time_no_crash,
        points_from_drift_lines,
        execute_x_perfect_drift_lines,
        custom
    }

    /// <summary>
    /// One challenge from the XML. challengeID is appended to the event ID to build its save key,
    /// and goal is read per type as points, a count, seconds or a car index.
    /// </summary>
    public class ChallengeDef
    {
        [XmlAttribute( "type")]
        public EventChallengeType challengeType;

        [XmlAttribute("id")]
        public string challengeID;

        [XmlAttribute("goal")]
        public int goal;

        /// <summary>
        /// Only used by the custom type, where it serves as a format string with goal as {0}.
        /// </summary>
        [XmlAttribute("desc")]
        public string customDescription;
    }

    [Serializable]
    public class EventDef
    {
        [XmlAttribute("eventID")]
        public Leaderboard eventID;

        [XmlElement]
        public ChallengeDef[] challenge;
    }

    [Serializable]
    public class EventChallengeDefinitions
    {
        [XmlElement]
        public EventDef[] events;
    }

    public class EventInstanceData
    {
        /// <summary>
        /// Starts at 1 because Update only ever raises it with Mathf.Max.
        /// </summary>
        public int highestMultiplier = 1;
        public int numClippingPoints;
        public int numBonusBlocks;
        public int numSpinZones;
        public int numDonuts;
        public int bestClippingPointBonus;
        public int pointsFromClippingPoints;
        public int numCrashes;
        public float longestDrift;
        public float totalDriftTime;
        public int numHandbrakeUses;
        /// <summary>
        /// Previous frame's handbrake state, used so a held handbrake counts as one use rather than
        /// one per frame.
        /// </summary>
        public bool lastFrameUsingHandbrake;
        public float maxThrottle;
        /// <summary>
        /// Frames below FULL_THROTTLE_THRESHOLD; compared against FULL_THROTTLE_GRACE_FRAMES at the
        /// end of the run.
        /// </summary>
        public int nonFullThrottleFrames;
        public int score;
        public int numDrifts;
        public int numFallsIntoWater;
        /// <summary>
        /// Car selection read at event start, so changing cars mid-run does not affect the
        /// use_x_vehicle check.
        /// </summary>
        public int carIndex;
        public float trackTime;
        public int pointsFromDriftLines;
        public int perfectDriftLines;
        public bool quitEventEarly;
        public bool finishedAnyChallenges;
    }

    private EventChallengeDefinitions challengeDefinitions;

    /// <summary>
    /// Unity's boolean test on the object is also false for a destroyed instance, so a destroyed
    /// manager is recreated and its definitions reparsed. DontDestroyOnLoad keeps the new one alive
    /// across scene changes.
    /// </summary>
    public static EventChallengeManager Instance()
    {
        if (!instance)
        {
            instance = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("EventChallenges/EventChallengeManager"))).GetComponent<EventChallengeManager>();
            DontDestroyOnLoad(instance);
            instance.LoadData();
        }
        return instance;
    }

    /// <summary>
    /// Returns goal text for each challenge in definition order; an unknown event yields a single
    /// placeholder entry rather than an empty list.
    /// </summary>
    public List<string> GetChallengeDescriptions(Leaderboard eventID)
    {
        EventDef def = FindEvent(eventID);
        if (def != null)
        {
            List<string> returnList = new List<string>(def.challenge.Length);

            for (int i = 0; i < def.challenge.Length; ++i)
            {
                returnList.Add(GetDescriptionForChallenge(def.challenge[i]));
            }

            return returnList;
        }
        else
        {
            List<string> ret = new List<string>(1);
            ret.Add("No Challenges Found!");
            return ret;
        }
    }

    /// <summary>
    /// Returns the live progress text for each challenge of the current run, index-aligned with the
    /// definitions; null when no event data exists.
    /// </summary>
    public List<string> GetChallengeStatusDescriptions()
    {
        if( currentEvent != null && currentEventData != null )
        {
            List<string> ret = new List<string>( currentEvent.challenge.Length );
            for( int i = 0; i < currentEvent.challenge.Length; ++i)
            {
                ret.Add(GetChallengeProgressDescription(currentEvent.challenge[i]));
            }
            return ret;
            
        }
        return null;
    }

    /// <summary>
    /// Counts the true entries of the completion list; an unknown event gives zero for both outputs
    /// because the fallback list is empty.
    /// </summary>
    public void GetEventChallengeInfo(Leaderboard eventID, out int numChalleges, out int numComplete)
    {
        List<bool> challengeCompletedStates = GetChallengeCompletionStates(eventID);
        numChalleges = challengeCompletedStates.Count;
        int completeCount = 0;
        for( int i = 0; i < numChalleges; ++i )
        {
            if (challengeCompletedStates[i])
            {
                completeCount++;
            }
        }
        numComplete = completeCount;
    }

    /// <summary>
    /// For the event in progress the live list is returned, so completions earned this run show
    /// before they are saved; callers receive that same list, not a copy. Other events are read
    /// from SaveGame. The fallback list has capacity 1 but a Count of 0.
    /// </summary>
    public List<bool> GetChallengeCompletionStates(Leaderboard eventID)
    {
        if (currentEvent != null && currentEvent.eventID == eventID)
            return currentEventCompletionStates;

        EventDef def = FindEvent(eventID);
        if (def != null)
        {
            return LoadCompletionStates(def);
        }
        Debug.LogWarning("ERROR: couldn't find event challenge completion states for: " + eventID);
        return new List<bool>(1);
    }

    public int GetNumChallengesComplete(Leaderboard eventID)
    {
        List<bool> states = GetChallengeCompletionStates(eventID);
        int numChallenges = states.Count;
        int numComplete = 0;
        for( int i = 0; i < numChallenges; ++i )
        {
            if (states[i])
                numComplete++;
        }
        return numComplete;
    }

    public int GetNumChallenges(Leaderboard eventID)
    {
        List<bool> states = GetChallengeCompletionStates(eventID);
        return states.Count;
    }

    /// <summary>
    /// Resets the run flags before the lookup so a missing definition still leaves the manager in a
    /// started state, just with no data to collect.
    /// </summary>
    public void NotifyEventStarted( Leaderboard eventID )
    {
        challengesActive = true;
        roundFinished = false;
        currentEvent = FindEvent(eventID);

        if (currentEvent == null)
        {
            Debug.LogWarning("Couldn't find Challenge event definition for: " + eventID);
            currentEventData = null;
            return;
        }

        currentEventData = new EventInstanceData();
        // Flags start from the saved values, so already completed challenges are skipped by Update
        // and stay complete.
        currentEventCompletionStates = LoadCompletionStates(currentEvent);
        
        currentEventData.carIndex = SaveGame.GetInt( PlayerPrefsConstants.SELECTED_CAR, 0 );
    }

    /// <summary>
    /// Order matters: roundFinished is set first and quitEventEarly before the final Update, so
    /// finish-only challenges see the finish and fail on a quit; the flags are saved only after
    /// that Update has had its chance to complete them.
    /// </summary>
    public void NotifyEventEnded( bool finishedEvent )
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("EventChallengeManager.NotifyEventEnded");
        }
        roundFinished = true;

        // Replay playback returns before anything is evaluated or saved, though roundFinished has
        // already been set.
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEventData == null)
        {
            Debug.LogError("CurrentEventData was null in EventChallengeManager.NotifyEventEnded!");
            return;
        }
        
        currentEventData.quitEventEarly = !finishedEvent;
        // Runs while challengesActive is still true, so if the game state still reads RUNNING the
        // finish-only challenges are evaluated one last time.
        Update();
        if (currentEvent != null && currentEventCompletionStates != null)
        {
            SaveCompletionStates(currentEvent, currentEventCompletionStates);
        }

        // From here Update stops counting until the next NotifyEventStarted.
        challengesActive = false;
        
        // A finished run with under 7 seconds of total drift triggers the no-drifting hint.
        if (finishedEvent && currentEventData.totalDriftTime < 7.0f)
        {
            HintManager.instance.ActivateSpecialCircumstance(HintManager.HintSpecialType.NoDrifting);
        }

        // A finished run scoring over 200000 with difficulty setting 0 (default 1 when unset)
        // triggers the difficulty hint.
        if (finishedEvent && currentEventData.score > 200000 && SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1) == 0)
        {
            HintManager.instance.ActivateSpecialCircumstance(HintManager.HintSpecialType.DifficultyTooLow);
        }

        if (currentEventData != null)
        {
            // The flag is constant true here, so the completionist check runs after every ended
            // event and the night-event check always receives true.
            bool unlockAchievement = true;
            if (unlockAchievement)
            {
                CheckCompletionistAchievement();
            }

            // currentEvent is non-null here because NotifyEventStarted only creates event data
            // after finding a definition.
            CheckNightEventUnlock(currentEvent.eventID, unlockAchievement);
        }
    }

    void CheckNightEventUnlock(Leaderboard eventID, bool unlockAchievement)
    {
        EventChallengeProgress.CheckNightEventUnlock(eventID, unlockAchievement);
    }

    public void CompleteCustomChallenge(string eventID, string challengeID)
    {
    }

    /// <summary>
    /// Reads one flag per challenge from key eventID name + challengeID; a stored 1 means complete,
    /// and any other value, including the default 0 for a missing key, means incomplete.
    /// </summary>
    private List<bool> LoadCompletionStates(EventDef eventDef)
    {
        List<bool> returnStates = new List<bool>(eventDef.challenge.Length);
        for (int i = 0; i < eventDef.challenge.Length; ++i)
        {
            string challengeString = eventDef.eventID.ToString() + eventDef.challenge[i].challengeID;

            returnStates.Add(SaveGame.GetInt(challengeString, 0) == 1 ? true : false);
        }
        return returnStates;
    }

    /// <summary>
    /// Writes 1 or 0 for every challenge under the same keys LoadCompletionStates reads. Since the
    /// live list starts from saved values and entries only change to true, saved flags are never
    /// cleared in normal flow.
    /// </summary>
    private void SaveCompletionStates(EventDef eventDef, List<bool> completionStates)
    {
        // A length mismatch would misalign flags and keys, so nothing is written.
        if( completionStates.Count != eventDef.challenge.Length )
        {
            Debug.LogWarning("SaveCompletionStates failed because eventDef challenges doesn't match completion states list.");
            return;
        }
 
        for (int i = 0; i < eventDef.challenge.Length; ++i)
        {
            string challengeString = eventDef.eventID.ToString() + eventDef.challenge[i].challengeID;

            SaveGame.SetInt(challengeString, (completionStates[i] ? 1 : 0));
        }

        // Flushes the writes before the progress tracker re-reads completed states.
        SaveGame.Save();

        EventChallengeProgress.RefreshCompletedStates();
    }

    /// <summary>
    /// Linear scan that skips null entries; with duplicate event IDs the first match wins.
    /// </summary>
    private EventDef FindEvent( Leaderboard eventID )
    {
        if (challengeDefinitions == null)
        {
            Debug.Log("EventChallengeManager.findEent called when challengeDefinitions was null!");
            return null;
        }
        if (challengeDefinitions.events == null)
        {
            Debug.Log("challengeDefinitions.events was null!");
            return null;
        }

        for (int i = 0; i < challengeDefinitions.events.Length; ++i)
        {
            if (challengeDefinitions.events[i] == null)
            {
                continue;
            }
            if (challengeDefinitions.events[i].eventID == eventID)
            {
                return challengeDefinitions.events[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Deserializes the whole definition set from the asset bytes; on any exception it logs and
    /// falls through to an empty set whose events array is null.
    /// </summary>
    private void LoadData()
    {
        TextAsset itemAsset = itemDefs;
        if (itemAsset)
        {
            Stream itemStream = new MemoryStream(itemAsset.bytes);
            XmlSerializer itemSerializer = new XmlSerializer(typeof(EventChallengeDefinitions));

            try
            {
                challengeDefinitions = (EventChallengeDefinitions)itemSerializer.Deserialize(itemStream);
                return;
            }
            catch (Exception e)
            {
                Debug.LogError("Error loading xml stream from EventChallenges.xml:" + e.Message);
            }
        }

        challengeDefinitions = new EventChallengeDefinitions();
    }

    /// <summary>
    /// Prefers the world manager's player and falls back to the level manager's; returns null when
    /// neither manager exists.
    /// </summary>
    private GameObject GetPlayerObject()
    {
        GameObject playerObject = null;

        if (WorldManager.playerManager != null)
        {
            playerObject = WorldManager.playerManager.PlayerObject;
        }
        else if (GameEntryPoint.levelManager != null)
        {
            playerObject = GameEntryPoint.levelManager.playerManager.PlayerObject;
        }

        return playerObject;
    }

    /// <summary>
    /// Per-frame sampling. It needs an event definition, a player object and a level manager, and
    /// only counts while the game state is RUNNING and challenges are active, so menus and
    /// post-event frames add nothing.
    /// </summary>
    void Update()
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        GameObject playerObject = GetPlayerObject();

        if (currentEvent != null && playerObject != null && GameEntryPoint.levelManager != null)
        {

            CarController carController = playerObject ? playerObject.GetComponent<CarController>() : null;

            bool waitingForResult = GameStates.currentState == GameStates.CURRENT_STATE.RUNNING && challengesActive;

            if (carController && waitingForResult)
            {
                // Counts rising edges only: a press held across many frames adds one use.
                if (carController.handbrakeInput != 0 && !currentEventData.lastFrameUsingHandbrake)
                {
                    currentEventData.numHandbrakeUses++;
                }
                currentEventData.lastFrameUsingHandbrake = carController.handbrakeInput != 0;

                if (carController.throttleInput > currentEventData.maxThrottle)
                {
                    currentEventData.maxThrottle = carController.throttleInput;
                }
                // Each frame below the threshold counts, including frames at the very start of the
                // run.
                if (carController.throttleInput < FULL_THROTTLE_THRESHOLD)
                {
                    currentEventData.nonFullThrottleFrames++;
                }

                // Track time is accumulated from deltaTime only on frames that pass the checks
                // above, rather than from a start timestamp.
                currentEventData.trackTime += Time.deltaTime;

                // A positive current drift duration means a drift is in progress; total drift time
                // gains the frame time, while the longest drift keeps the largest duration seen.
                float driftDuration = GameEntryPoint.levelManager.pointsManager.currentDriftDuration;
                if (driftDuration > 0.0f)
                {
                    currentEventData.totalDriftTime += Time.deltaTime;
                    if (driftDuration > currentEventData.longestDrift)
                    {
                        currentEventData.longestDrift = driftDuration;
                    }
                }
                // Score, multiplier and drift count are copied from the points manager rather than
                // accumulated here.
                currentEventData.score = GameEntryPoint.levelManager.pointsManager.getTotalPointsIncludingCurrentCombo();
                currentEventData.highestMultiplier = Mathf.Max(currentEventData.highestMultiplier, GameEntryPoint.levelManager.pointsManager.GetMultiplier());
                currentEventData.numDrifts = GameEntryPoint.levelManager.pointsManager.numDrifts;

                // Only incomplete challenges are re-checked, so each completion is announced once
                // and a completed flag is never reset during the run.
                for (int i = 0; i < currentEventCompletionStates.Count; ++i)
                {
                    if (currentEventCompletionStates[i] == false)
                    {
                        bool challengeComplete = UpdateChallengeCompletion(currentEvent.challenge[i]);
                        if (challengeComplete)
                        {
                            EventNotification.AddMessage(GetDescriptionForChallenge(currentEvent.challenge[i]));
                            Debug.Log("Completed Challenge: " + GetDescriptionForChallenge(currentEvent.challenge[i]));
                            currentEventCompletionStates[i] = true;
                            currentEventData.finishedAnyChallenges = true;
                            // Checked after every new completion so the night achievement can
                            // unlock mid-run.
                            CheckNightEventAchievement();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Unlocks the night achievement when exactly 5 challenges of the current event are complete
    /// and the level reports a night event.
    /// </summary>
    void CheckNightEventAchievement()
    {
        int numComplete = 0;
        for (int i = 0; i < currentEventCompletionStates.Count; ++i)
        {
            if (currentEventCompletionStates[i])
            {
                numComplete++;
            }
        }

        if (numComplete == 5 && GameEntryPoint.levelManager.screenManager.IsNightEvent())
        {
            Platform.Get().UnlockAchievement(GameAchievementNames.MidnightMaster);
        }
    }

    /// <summary>
    /// Builds the goal text. The "#,#" format groups thousands, for example 15000 as "15,000" with
    /// a comma-grouping culture, but renders a goal of 0 as an empty string. Time goals are seconds
    /// shown as mm:ss, and use_x_vehicle treats goal as a car index.
    /// </summary>
    string GetDescriptionForChallenge(ChallengeDef challenge)
    {
        switch(challenge.challengeType)
        {
            case EventChallengeType.score:
                return string.Format("Score {0}.", challenge.goal.ToString("#,#") );
            case EventChallengeType.multiplier:
                return string.Format("Reach a X{0} multiplier.", challenge.goal);
            case EventChallengeType.clipping_points:
                return string.Format("Complete {0} clipping points.", challenge.goal);
            case EventChallengeType.bonus_blocks:
                return string.Format("Smash {0} bonus blocks.", challenge.goal);
            case EventChallengeType.spin_zones:
                return string.Format("Complete {0} spin-zones.", challenge.goal);
            case EventChallengeType.donuts:
                return string.Format("Complete {0} donuts.",challenge.goal);
            case EventChallengeType.clipping_point_bonus:
                return string.Format("Score {0} on a clipping point", challenge.goal.ToString("#,#") );
            case EventChallengeType.clipping_point_bonus_total:
                return string.Format("Score {0} from clipping points.", challenge.goal.ToString("#,#"));
            case EventChallengeType.score_no_collisions:
                return string.Format("Score {0}, no crashes.", challenge.goal.ToString("#,#"));
            case EventChallengeType.drift_time_total:
                return string.Format("Drift for {0} seconds total.", challenge.goal);
            case EventChallengeType.drift_time_single:
                return string.Format("Do a {0} second drift.", challenge.goal);
            case EventChallengeType.num_drifts:
                return string.Format("Drift {0} times.", challenge.goal);
            case EventChallengeType.handbrake_uses:
                return string.Format("Use handbrake {0} times.", challenge.goal);
            case EventChallengeType.score_no_handbrake:
                return string.Format("Score {0} without the handbrake.", challenge.goal.ToString("#,#"));
            case EventChallengeType.fall_into_water:
                return string.Format("Fall into the water {0} times.", challenge.goal);
            case EventChallengeType.use_x_vehicle:
                return string.Format("Finish the course with the {0}.", PlayerManager.GetCurrentCarString(challenge.goal));
            case EventChallengeType.complete_full_throttle:
                return "Go full throttle for entire event.";
            case EventChallengeType.full_throttle_with_points:
                return string.Format("score {0}, full gas til the end.", challenge.goal.ToString("#,#"));
            case EventChallengeType.track_time:
                return string.Format("Finish in under {0}.", SecondsToMinutesAndSeconds(challenge.goal) );
            case EventChallengeType.track_time_no_crash:
                return string.Format("Finish in < {0}, no crashes.", SecondsToMinutesAndSeconds(challenge.goal) );
            case EventChallengeType.points_from_drift_lines:
                return string.Format( "Score {0} Drift Line points.", challenge.goal.ToString("#,#") );
            case EventChallengeType.execute_x_perfect_drift_lines:
                return string.Format( "Complete {0} perfect Drift Lines.", challenge.goal.ToString() );
            case EventChallengeType.custom:
                // The definition's own text is the format string, so a literal brace in it must be
                // escaped in the XML or string.Format throws.
                return string.Format( challenge.customDescription, challenge.goal );
            default:
                return "unknown challenge type!";
        }
    }

    /// <summary>
    /// Splits whole seconds into minutes and remainder, for example 95 gives "01:35"; minutes are
    /// not wrapped into hours, so 3725 gives "62:05".
    /// </summary>
    string SecondsToMinutesAndSeconds( int seconds )
    {
        int minutes = seconds / 60;
        seconds = seconds % 60;
        return string.Format("{0:D2}:{1:D2}", minutes, seconds );
    }

    /// <summary>
    /// Live progress text for one challenge, read from the current run's counters regardless of
    /// which event the challenge belongs to.
    /// </summary>
    public string GetChallengeProgressDescription(ChallengeDef challenge)
    {
        if (currentEvent == null || currentEventData == null)
            return "ERROR";

        switch (challenge.challengeType)
        {
            case EventChallengeType.score:
                // Zero is special-cased because "#,#" would render it as an empty string.
                return string.Format("{0}", currentEventData.score == 0 ? "0" : currentEventData.score.ToString("#,#"));
            case EventChallengeType.multiplier:
                return string.Format("x{0}", currentEventData.highestMultiplier);
            case EventChallengeType.clipping_points:
                return string.Format("{0}", currentEventData.numClippingPoints);
            case EventChallengeType.bonus_blocks:
                return string.Format("{0}", currentEventData.numBonusBlocks);
            case EventChallengeType.spin_zones:
                return string.Format("{0}", currentEventData.numSpinZones);
            case EventChallengeType.donuts:
                return string.Format("{0}", currentEventData.numDonuts);
            case EventChallengeType.clipping_point_bonus:
                return string.Format("{0}", currentEventData.bestClippingPointBonus);
            case EventChallengeType.clipping_point_bonus_total:
                return string.Format("{0}", currentEventData.pointsFromClippingPoints);
            case EventChallengeType.score_no_collisions:
                return string.Format("crashes: {0}", currentEventData.numCrashes);
            case EventChallengeType.drift_time_total:
                // Rounded to two decimals, for example 12.3456 seconds shows as "12.35 s".
                return string.Format("{0} s", System.Math.Round(currentEventData.totalDriftTime, 2));
            case EventChallengeType.drift_time_single:
                return string.Format("{0} s", System.Math.Round(currentEventData.longestDrift, 2));
            case EventChallengeType.num_drifts:
                return string.Format("{0}", currentEventData.numDrifts);
            case EventChallengeType.handbrake_uses:
                return string.Format("{0}", currentEventData.numHandbrakeUses);
            case EventChallengeType.score_no_handbrake:
                return string.Format("{0} handbrakes", currentEventData.numHandbrakeUses);
            case EventChallengeType.fall_into_water:
                return string.Format("{0}", currentEventData.numFallsIntoWater);
            // Vehicle and full-throttle challenges can only be judged at the finish, so no running
            // value is shown.
            case EventChallengeType.use_x_vehicle:
                return string.Empty;
            case EventChallengeType.complete_full_throttle:
                return string.Empty;
            case EventChallengeType.full_throttle_with_points:
                return string.Empty;
            case EventChallengeType.track_time:
                // The cast truncates, so 89.9 seconds shows as "01:29".
                return string.Format("{0}", SecondsToMinutesAndSeconds(((int)currentEventData.trackTime)));
            case EventChallengeType.track_time_no_crash:
                // Shows elapsed time and crash count separated by a slash, for example "01:29/2".
                return string.Format("{0}/{1}", SecondsToMinutesAndSeconds((int)currentEventData.trackTime), currentEventData.numCrashes);
            case EventChallengeType.points_from_drift_lines:
                return string.Format("{0}", currentEventData.pointsFromDriftLines == 0 ? "0" : currentEventData.pointsFromDriftLines.ToString("#,#"));
            case EventChallengeType.execute_x_perfect_drift_lines:
                return string.Format("{0}", currentEventData.perfectDriftLines.ToString());
            case EventChallengeType.custom:
                return string.Empty;
            default:
                return "ERROR: not defined.";
        }
    }

    /// <summary>
    /// Returns whether one challenge's goal is met by the current counters. Counter types pass as
    /// soon as they reach goal with &gt;=, drift times need strictly more than goal, and
    /// finish-only types need roundFinished and no early quit, so they can only pass in the final
    /// Update from NotifyEventEnded.
    /// </summary>
    bool UpdateChallengeCompletion(ChallengeDef challenge)
    {
        bool raceFinished = roundFinished;
        bool raceWasntQuit = !currentEventData.quitEventEarly;

        switch (challenge.challengeType)
        {
            case EventChallengeType.score:
                return currentEventData.score >= challenge.goal;
            case EventChallengeType.multiplier:
                return currentEventData.highestMultiplier >= challenge.goal;
            case EventChallengeType.clipping_points:
                return currentEventData.numClippingPoints >= challenge.goal;
            case EventChallengeType.bonus_blocks:
                return currentEventData.numBonusBlocks >= challenge.goal;
            case EventChallengeType.spin_zones:
                return currentEventData.numSpinZones >= challenge.goal;
            case EventChallengeType.donuts:
                return currentEventData.numDonuts >= challenge.goal;
            case EventChallengeType.clipping_point_bonus:
                return currentEventData.bestClippingPointBonus >= challenge.goal;
            case EventChallengeType.clipping_point_bonus_total:
                return currentEventData.pointsFromClippingPoints >= challenge.goal;
            case EventChallengeType.score_no_collisions:
                // Passes the moment score reaches goal with no crashes so far; a crash afterwards
                // does not undo it because completed flags are never re-checked.
                return (currentEventData.numCrashes == 0 && currentEventData.score >= challenge.goal);
            case EventChallengeType.drift_time_total:
                return currentEventData.totalDriftTime > challenge.goal;
            case EventChallengeType.drift_time_single:
                return currentEventData.longestDrift > challenge.goal;
            case EventChallengeType.num_drifts:
                return currentEventData.numDrifts >= challenge.goal;
            case EventChallengeType.handbrake_uses:
                return currentEventData.numHandbrakeUses >= challenge.goal;
            case EventChallengeType.score_no_handbrake:
                return (currentEventData.numHandbrakeUses == 0 && currentEventData.score >= challenge.goal);
            case EventChallengeType.fall_into_water:
                return (currentEventData.numFallsIntoWater >= challenge.goal);
            case EventChallengeType.use_x_vehicle:
                // Compares the car index captured at event start with goal.
                return ( raceFinished && raceWasntQuit && currentEventData.carIndex == challenge.goal );
            case EventChallengeType.complete_full_throttle:
                // For example, 9 frames below 0.85 still passes, 10 fails.
                return (raceFinished && raceWasntQuit && currentEventData.nonFullThrottleFrames < FULL_THROTTLE_GRACE_FRAMES);
            case EventChallengeType.full_throttle_with_points:
                return (raceFinished && raceWasntQuit && currentEventData.nonFullThrottleFrames < FULL_THROTTLE_GRACE_FRAMES && currentEventData.score >= challenge.goal);
            case EventChallengeType.track_time:
                // Strictly under goal seconds: with goal 90, a finish at 89.9 passes and one at
                // 90.0 fails.
                return (raceFinished && raceWasntQuit && currentEventData.trackTime < challenge.goal);
            case EventChallengeType.track_time_no_crash:
                return (raceFinished && raceWasntQuit && currentEventData.trackTime < challenge.goal && currentEventData.numCrashes == 0);
            case EventChallengeType.points_from_drift_lines:
                return (currentEventData.pointsFromDriftLines >= challenge.goal);
            case EventChallengeType.execute_x_perfect_drift_lines:
                return (currentEventData.perfectDriftLines >= challenge.goal);
            // Never completed by Update; this always returns false for this type.
            case EventChallengeType.custom:
                // don't update automatically
                break;
            default:
                // Unknown types log and are treated as incomplete.
                Debug.LogError("Unhandled challenge type: " + challenge.challengeType );
                break;
        }

        return false;
    }

    /// <summary>
    /// Adds drift-line points and counts perfect lines; not gated on challengesActive, so calls
    /// after the event ends still update counters that are no longer evaluated.
    /// </summary>
    public void NotifyDriftLine( int points, bool perfect )
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            currentEventData.pointsFromDriftLines += points;
            if (perfect)
            {
                currentEventData.perfectDriftLines++;
            }
        }
    }

    /// <summary>
    /// One call is one clipping point: it bumps the count, adds to the running total and keeps the
    /// largest single bonus.
    /// </summary>
    public void NotifyClippingPoint( int bonusPoints )
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            currentEventData.numClippingPoints++;
            currentEventData.pointsFromClippingPoints += bonusPoints;
            currentEventData.bestClippingPointBonus = Mathf.Max(bonusPoints, currentEventData.bestClippingPointBonus);
        }
    }

    public void NotifyBonusBlock()
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            currentEventData.numBonusBlocks++;
        }
    }

    public void NotifySpinZone()
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            currentEventData.numSpinZones++;
        }
    }

    /// <summary>
    /// The debug log prints the count before the increment.
    /// </summary>
    public void NotifyDonut()
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("num donuts: "+currentEventData.numDonuts);
            }
            currentEventData.numDonuts++;
        }
    }

    public void NotifyCrashed()
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            currentEventData.numCrashes++;

            // Fires on the 16th crash of the run and again on every crash after it.
            if (currentEventData.numCrashes > 15)
            {
                HintManager.instance.ActivateSpecialCircumstance(HintManager.HintSpecialType.Crashes);
            }
        }
    }

    public void NotifyFellIntoWater()
    {
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
            return;

        if (currentEvent != null && currentEventData != null)
        {
            currentEventData.numFallsIntoWater++;
        }
    }

    /// <summary>
    /// Sums completed challenges over Leaderboard values 0 through 32 and unlocks the achievement
    /// at 33 × 5 = 165 or more. The current event is counted from its live list and all others from
    /// saved flags.
    /// </summary>
    private void CheckCompletionistAchievement()
    {
        int numEvents = 33;
        int numChallengesPerEvent = 5;
        int challengestToComplete = numEvents * numChallengesPerEvent;
        int totalChallengesCompleted = 0;

        for (int i = 0; i < numEvents; ++i)
        {
            // Each integer is cast straight to Leaderboard, and any value without a definition
            // contributes zero.
            totalChallengesCompleted += GetNumChallengesComplete((Leaderboard)i);
        }

        Debug.Log("Completed event challenges: " + totalChallengesCompleted + "/" + challengestToComplete);

        if (totalChallengesCompleted >= challengestToComplete)
        {
            Platform.Get().UnlockAchievement(GameAchievementNames.TheCompletionist);
        }

    }
}

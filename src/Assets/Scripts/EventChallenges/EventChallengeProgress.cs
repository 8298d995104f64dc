/*
 * Tracks per-world event challenge progress and decides when each of five worlds' night events
 * unlock. Init lazily builds a fixed leaderboard list per world and totals the challenges
 * available in each through EventChallengeManager. The CheckNightEventUnlock overloads sum
 * completed challenges across a world's boards and compare them with that world's threshold.
 * Unlocking stores a SaveGame flag, queues an EventNotification message, optionally grants an
 * achievement and sets an in-memory flag that callers read and clear. All state is static, and
 * every public entry point calls Init first when the lists are still null.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventChallengeProgress
{
    /// <summary>
    /// Zero-based world indices used both as switch cases and as array indices; world 1 is index 0,
    /// and UnlockNightEvent adds 1 back for its message text.
    /// </summary>
    public const int WORLD_1 = 0;
    public const int WORLD_2 = 1;
    public const int WORLD_3 = 2;
    public const int WORLD_4 = 3;
    public const int WORLD_5 = 4;
    
    //These numbers represent the number of event challenges that must be completed before the night event is unlocked
    private static int WORLD_1_NUM_EVENT_CHALLENGES_TO_COMPLETE = 5;
    private static int WORLD_2_NUM_EVENT_CHALLENGES_TO_COMPLETE = 10;
    private static int WORLD_3_NUM_EVENT_CHALLENGES_TO_COMPLETE = 10;
    private static int WORLD_4_NUM_EVENT_CHALLENGES_TO_COMPLETE = 15;
    private static int WORLD_5_NUM_EVENT_CHALLENGES_TO_COMPLETE = 20;

    /// <summary>
    /// Each list names the leaderboards belonging to one world. Init assigns all five together, so
    /// a null EventsInWorld1 alone serves as the not-yet-initialised test everywhere.
    /// </summary>
    private static List <Leaderboard> EventsInWorld1;
    private static List <Leaderboard> EventsInWorld2;
    private static List <Leaderboard> EventsInWorld3;
    private static List <Leaderboard> EventsInWorld4;
    private static List <Leaderboard> EventsInWorld5;

    /// <summary>
    /// Totals of available challenges per world, summed by RefreshCompletedStates;
    /// isAllEventChallengesComplete compares against them.
    /// </summary>
    public static int World_1_Num_Event_Challenges;
    public static int World_2_Num_Event_Challenges;
    public static int World_3_Num_Event_Challenges;
    public static int World_4_Num_Event_Challenges;
    public static int World_5_Num_Event_Challenges;

    /// <summary>
    /// Indexed by world index 0–4; each entry is the SaveGame key whose stored value 1 marks that
    /// world's night event as unlocked.
    /// </summary>
    private static string[] worldSaveConstants = { PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED,
                                            PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED,
                                            PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED,
                                            PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED,
                                            PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED};

    /// <summary>
    /// Must stay declared after worldSaveConstants, because static initialisers run in textual
    /// order and Length is read here. The flags live only in memory, so they start false on each
    /// run.
    /// </summary>
    private static bool[] JustUnlockedNightEvent = new bool[worldSaveConstants.Length];

    private static void Init() {
        EventsInWorld1 = new List <Leaderboard>();
        EventsInWorld1.Add(Leaderboard.Drift_Track_1);
        EventsInWorld1.Add(Leaderboard.Drift_Track_5);
        EventsInWorld1.Add(Leaderboard.Night_Drift_Track_1);
        
        EventsInWorld2 = new List <Leaderboard>();
        EventsInWorld2.Add(Leaderboard.Drift_Track_4);
        EventsInWorld2.Add(Leaderboard.Drift_Track_6);
        EventsInWorld2.Add(Leaderboard.Driftkhana_Track_1);
        EventsInWorld2.Add(Leaderboard.Driftkhana_Track_2);
        EventsInWorld2.Add(Leaderboard.Night_Drift_Track_2);

        
        EventsInWorld3 = new List <Leaderboard>();
        EventsInWorld3.Add(Leaderboard.Drift_Track_2);
        EventsInWorld3.Add(Leaderboard.Drift_Track_3);
        EventsInWorld3.Add(Leaderboard.Driftkhana_Track_3);
        EventsInWorld3.Add(Leaderboard.Driftkhana_Track_4);
        EventsInWorld3.Add(Leaderboard.Night_Drift_Track_3);
        
        EventsInWorld4 = new List <Leaderboard>();
        EventsInWorld4.Add(Leaderboard.Drift_Track_7);
        EventsInWorld4.Add(Leaderboard.Drift_Track_8);
        EventsInWorld4.Add(Leaderboard.Driftkhana_Track_5);
        EventsInWorld4.Add(Leaderboard.Driftkhana_Track_6);
        EventsInWorld4.Add(Leaderboard.Driftkhana_Track_9);
        EventsInWorld4.Add(Leaderboard.Mountain_Drift_Track_1);
        EventsInWorld4.Add(Leaderboard.Mountain_Drift_Track_2);
        EventsInWorld4.Add(Leaderboard.Night_Drift_Track_4);
        
        EventsInWorld5 = new List <Leaderboard>();
        EventsInWorld5.Add(Leaderboard.Drift_Track_9);
        EventsInWorld5.Add(Leaderboard.Drift_Track_10);
        EventsInWorld5.Add(Leaderboard.Driftkhana_Track_7);
        EventsInWorld5.Add(Leaderboard.Driftkhana_Track_8);
        EventsInWorld5.Add(Leaderboard.Mountain_Drift_Track_3);
        EventsInWorld5.Add(Leaderboard.Mountain_Drift_Track_4);
        EventsInWorld5.Add(Leaderboard.Night_Drift_Track_5);

        // The lists must be assigned before this call: RefreshCompletedStates re-enters Init while
        // EventsInWorld1 is null, so calling it first would recurse without end.
        RefreshCompletedStates();
    }

    /// <summary>
    /// Zeroing first keeps repeated calls from accumulating. For example, if world 1's three boards
    /// offer 4, 3 and 2 challenges, World_1_Num_Event_Challenges becomes 9.
    /// </summary>
    public static void RefreshCompletedStates ()
    {
        if (EventsInWorld1 == null)
            Init();

        World_1_Num_Event_Challenges = World_2_Num_Event_Challenges = World_3_Num_Event_Challenges = World_4_Num_Event_Challenges = World_5_Num_Event_Challenges = 0;
    
        foreach (Leaderboard board in EventsInWorld1)
            World_1_Num_Event_Challenges += EventChallengeManager.Instance().GetNumChallenges(board);

        foreach (Leaderboard board in EventsInWorld2)
            World_2_Num_Event_Challenges += EventChallengeManager.Instance().GetNumChallenges(board);

        foreach (Leaderboard board in EventsInWorld3)
            World_3_Num_Event_Challenges += EventChallengeManager.Instance().GetNumChallenges(board);

        foreach (Leaderboard board in EventsInWorld4)
            World_4_Num_Event_Challenges += EventChallengeManager.Instance().GetNumChallenges(board);

        foreach (Leaderboard board in EventsInWorld5)
            World_5_Num_Event_Challenges += EventChallengeManager.Instance().GetNumChallenges(board);
    }

    /// <summary>
    /// Checks worlds in order 1 to 5 and returns the first that lists the event, or -1 when no list
    /// contains it.
    /// </summary>
    public static int GetWorldIndexForEvent(Leaderboard eventEnum)
    {
        if (EventsInWorld1 == null)
            Init();

        if (EventsInWorld1.Contains(eventEnum))
            return WORLD_1;
        if (EventsInWorld2.Contains(eventEnum))
            return WORLD_2;
        if (EventsInWorld3.Contains(eventEnum))
            return WORLD_3;
        if (EventsInWorld4.Contains(eventEnum))
            return WORLD_4;
        if (EventsInWorld5.Contains(eventEnum))
            return WORLD_5;

        return -1;

    }

    /// <summary>
    /// worldIndex must be 0–4, because the saved-flag lookup indexes worldSaveConstants before the
    /// switch is reached. An already unlocked world returns early, so the message, achievement and
    /// save happen once.
    /// </summary>
    public static void CheckNightEventUnlock(int worldIndex, bool unlockAchievement)
    {
        if (EventsInWorld1 == null)
            Init();
        
        if (SaveGame.GetInt(worldSaveConstants [worldIndex]) == 1)
            return; // Event is already Unlocked.
       
        switch (worldIndex)
        {
            case WORLD_1:
                // Example: world 1 needs 5. With 2, 2 and 1 completed across its three boards the
                // sum is 5 and the event unlocks; with 4 it does not.
                if (GetNumberEventChallengesCompleteInCurrentWorld(EventsInWorld1) >= WORLD_1_NUM_EVENT_CHALLENGES_TO_COMPLETE)
                    UnlockNightEvent(worldIndex, unlockAchievement);
                break;
            case WORLD_2:
                if (GetNumberEventChallengesCompleteInCurrentWorld(EventsInWorld2) >= WORLD_2_NUM_EVENT_CHALLENGES_TO_COMPLETE)
                    UnlockNightEvent(worldIndex, unlockAchievement);
                break;
            case WORLD_3:
                if (GetNumberEventChallengesCompleteInCurrentWorld(EventsInWorld3) >= WORLD_3_NUM_EVENT_CHALLENGES_TO_COMPLETE)
                    UnlockNightEvent(worldIndex, unlockAchievement);
                break;
            case WORLD_4:
                if (GetNumberEventChallengesCompleteInCurrentWorld(EventsInWorld4) >= WORLD_4_NUM_EVENT_CHALLENGES_TO_COMPLETE)
                    UnlockNightEvent(worldIndex, unlockAchievement);
                break;
            case WORLD_5:
                if (GetNumberEventChallengesCompleteInCurrentWorld(EventsInWorld5) >= WORLD_5_NUM_EVENT_CHALLENGES_TO_COMPLETE)
                    UnlockNightEvent(worldIndex, unlockAchievement);
               
                break;
            default:
                Debug.Log("Error: Unknown World in EventChallengeProgress");
                break;
        }
    }
    
    /// <summary>
    /// Maps the event to its world and returns quietly for events in no list (index -1).
    /// </summary>
    public static void CheckNightEventUnlock(Leaderboard currentEvent, bool unlockAchievement)
    {
        int worldIndex = GetWorldIndexForEvent(currentEvent);
        
        if (worldIndex < 0 || worldIndex >= worldSaveConstants.Length)
            return;
       
       CheckNightEventUnlock(worldIndex, unlockAchievement);

    }

    /// <summary>
    /// Passes false, so a bulk recheck never grants the achievement.
    /// </summary>
    public static void CheckAllNightEventUnlocks ()
    {
        if (EventsInWorld1 == null)
            Init();

        for(int i = 0; i < worldSaveConstants.Length; i++)
            CheckNightEventUnlock(i, false);
    }

    /// <summary>
    /// Reads only the saved flag and returns false for indices outside 0–4 instead of indexing the
    /// array.
    /// </summary>
    public static bool IsNightEventUnlocked(int worldNumber)
    {
        if (EventsInWorld1 == null)
            Init();

        if(worldNumber < 0 || worldNumber >= worldSaveConstants.Length)
            return false;

        string worldString = worldSaveConstants [worldNumber];

        if (SaveGame.GetInt(worldString) == 1)
            return true;

        else
            return false;
    }
    
    private static void UnlockNightEvent(int worldIndex, bool unlockAchievement)
    {
        string savePrefKey = worldSaveConstants[worldIndex];

        Debug.Log("-----------------Midnight Event Unlocked - " + savePrefKey + " --------------------------");

        // worldIndex is zero-based, so index 0 reads "world 1 midnight event unlocked!". The text
        // is only queued here and shown later by EventNotification's Update.
        EventNotification.AddMessage("world " + (worldIndex + 1) + " midnight event unlocked!");

        SaveGame.SetInt(savePrefKey, 1);

        if (unlockAchievement ) {
            Platform.Get().UnlockAchievement(GameAchievementNames.MidnightDrifter);
        }

        JustUnlockedNightEvent [worldIndex] = true;
        
        // The SaveGame flag set above reaches storage only through this call.
        SaveGame.Save();
    }

    /// <summary>
    /// worldIndex must be 0–4, since the array is indexed without a bounds check.
    /// </summary>
    public static bool DidJustUnlockNightEvent(int worldIndex)
    {
        return JustUnlockedNightEvent [worldIndex];
    }

    public static void ClearJustUnlockedNightEvent(int worldIndex)
    {
        JustUnlockedNightEvent [worldIndex] = false;
    }

    /// <summary>
    /// Returns the threshold minus completed challenges, without clamping. World 2 (needs 10) with
    /// 7 done gives 3, and with 12 done gives -2. An unknown world logs and returns 0.
    /// </summary>
    public static int GetEventChallengeProgress(int World)
    {
        if (EventsInWorld1 == null)
            Init();

        int numChallengesRemaining = 0;
        switch (World)
        {
            case WORLD_1:
                numChallengesRemaining = WORLD_1_NUM_EVENT_CHALLENGES_TO_COMPLETE - GetNumberEventChallengesCompleteInCurrentWorld(WORLD_1);
                break;
            case WORLD_2:
                numChallengesRemaining = WORLD_2_NUM_EVENT_CHALLENGES_TO_COMPLETE - GetNumberEventChallengesCompleteInCurrentWorld(WORLD_2);
                break;
            case WORLD_3:
                numChallengesRemaining = WORLD_3_NUM_EVENT_CHALLENGES_TO_COMPLETE - GetNumberEventChallengesCompleteInCurrentWorld(WORLD_3);
                break;
            case WORLD_4:
                numChallengesRemaining = WORLD_4_NUM_EVENT_CHALLENGES_TO_COMPLETE - GetNumberEventChallengesCompleteInCurrentWorld(WORLD_4);
                break;
            case WORLD_5:
                numChallengesRemaining = WORLD_5_NUM_EVENT_CHALLENGES_TO_COMPLETE - GetNumberEventChallengesCompleteInCurrentWorld(WORLD_5);
                break;
            default:
                Debug.Log("Error: Unknown World in EventChallengeProgress");
                break;
        }

        return numChallengesRemaining;
    }

    /// <summary>
    /// Sums EventChallengeManager's completed count over every board in the supplied list,
    /// whichever list that is.
    /// </summary>
    public static int GetNumberEventChallengesCompleteInCurrentWorld(List <Leaderboard> EventsInCurrentWorld)
    {
        if (EventsInWorld1 == null)
            Init();

        int numChallengesComplete = 0;

        foreach (Leaderboard board in EventsInCurrentWorld)
            numChallengesComplete += EventChallengeManager.Instance().GetNumChallengesComplete(board);

        return numChallengesComplete;
    }

    /// <summary>
    /// Picks the list by world index. An unknown index logs and leaves the new empty list in place,
    /// so the result is 0.
    /// </summary>
    public static int GetNumberEventChallengesCompleteInCurrentWorld(int World)
    {
        if (EventsInWorld1 == null)
            Init();

        int numChallengesComplete = 0;

        List <Leaderboard> EventInCurrentWorld = new List<Leaderboard>();

        switch (World)
        {
            case WORLD_1:
                EventInCurrentWorld = EventsInWorld1;
                break;
            case WORLD_2:
                EventInCurrentWorld = EventsInWorld2;
                break;
            case WORLD_3:
                EventInCurrentWorld = EventsInWorld3;
                break;
            case WORLD_4:
                EventInCurrentWorld = EventsInWorld4;
                break;
            case WORLD_5:
                EventInCurrentWorld = EventsInWorld5;
                break;
            default:
                Debug.Log("Error: Unknown World in EventChallengeProgress");
                break;
        }

        foreach (Leaderboard board in EventInCurrentWorld)
            numChallengesComplete += EventChallengeManager.Instance().GetNumChallengesComplete(board);

        return numChallengesComplete;
    }
    
    /// <summary>
    /// Compares against totals from the last RefreshCompletedStates. A world whose total is 0
    /// counts as complete, since 0 &gt;= 0.
    /// </summary>
    public static bool isAllEventChallengesComplete(int World)
    {
        if (EventsInWorld1 == null)
            Init();
        
        switch (World)
        {
            case WORLD_1:
                if (GetNumberEventChallengesCompleteInCurrentWorld(World) >= World_1_Num_Event_Challenges)
                    return true;

                return false;
            case WORLD_2:
                if (GetNumberEventChallengesCompleteInCurrentWorld(World) >= World_2_Num_Event_Challenges)
                    return true;

                return false;
            case WORLD_3:
                if (GetNumberEventChallengesCompleteInCurrentWorld(World) >= World_3_Num_Event_Challenges)
                    return true;

                return false;
            case WORLD_4:
                if (GetNumberEventChallengesCompleteInCurrentWorld(World) >= World_4_Num_Event_Challenges)
                    return true;

                return false;
            case WORLD_5:
                if (GetNumberEventChallengesCompleteInCurrentWorld(World) >= World_5_Num_Event_Challenges)
                    return true;

                return false;
            default:
                Debug.Log("Error: Unknown World in EventChallengeProgress");
                return false;
        }
    }
}

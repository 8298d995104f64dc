/*
 * Keeps a local cache of stat values and a fixed table of achievements, some of which unlock on
 * their own when a stat reaches a threshold. IncrementStat adds to the cached value, flags the
 * cache for storing and marks the achievements tied to that stat; the next Update evaluates only
 * the marked ones, unlocks any that pass, then calls SaveStats. Nothing is incremented or
 * evaluated while m_bStatsValid is false, and this class never assigns it. Platform reads, writes
 * and unlocks are virtual hooks that do nothing here; LoadStats and SaveStats walk
 * GameStatNames.allStats and pick the hook by each stat's type.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// One achievement entry: ids and text, the unlocked flag, an optional predicate and the stat whose
/// changes trigger it. Entries built with a null predicate never unlock from Update and need a
/// direct UnlockAchievement call.
/// </summary>
public class Achievement_t
{
	/// <summary>
	/// Predicate given the stats object; it returns true once the unlock condition is met.
	/// </summary>
	public delegate bool del(StatsAndAchievements stats);
	public string m_strAchievementID;
	public string m_strName;
	public string m_strDescription;
	public bool m_bAchieved;

    public del EvaluateAchievement;
    public string associatedStat;
    /// <summary>
    /// Starts false; MarkAchievementsForUpdate sets it when the associated stat changes, and Update
    /// evaluates only entries with it set.
    /// </summary>
    public bool needsCheck;

	public Achievement_t( string achievementID, string name, string desc, del func, string statName)
	{
		m_strAchievementID = achievementID;
		m_strName = name;
		m_strDescription = desc;
		m_bAchieved = false;
        EvaluateAchievement = func;
        associatedStat = statName;
	}
};

public class StatsAndAchievements : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Gate for increments and for Update's work; while false, increments are dropped, not queued.
    /// </summary>
    protected bool m_bStatsValid;
    /// <summary>
    /// Set by any increment; Update calls SaveStats and keeps this set if SaveStats returns false,
    /// so the store is retried next frame.
    /// </summary>
    protected bool m_bStoreStats;
    /// <summary>
    /// Set by increments so Update scans the table once, then cleared.
    /// </summary>
    protected bool m_bCheckAchievements;

    /// <summary>
    /// Values are boxed int or float depending on the stat, and unboxing must use the exact stored
    /// type.
    /// </summary>
    protected Dictionary<string, object> m_LocalStatsCache = new Dictionary<string, object>(20);

    #region EVALUTION FUNCTIONS FOR ACHIEVEMENTS
    /// <summary>
    /// Threshold checks read the cache; for example a FellIntoWaterCount of 4 gives false and 5
    /// gives true.
    /// </summary>
    static Achievement_t.del m_FuncFallenOutOfLevel = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.FellIntoWaterCount) >= 5;
    };
    /// <summary>
    /// The airborne stat is in seconds, so 120 matches the two-minute description.
    /// </summary>
    static Achievement_t.del m_FuncTimeAirborne = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Float(GameStatNames.TimeAirborneInFreeRoam) >= 120.0f;
    };
    static Achievement_t.del m_FuncPaintJob = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.PaintJobCount) >= 20;
    };
    static Achievement_t.del m_FuncCubesSmashed = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.BlocksSmashedCount) >= 100;
    };
    static Achievement_t.del m_FuncSpinZone5 = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.SpinZoneCount) >= 5;
    };
    /// <summary>
    /// Shares SpinZoneCount with the 5-zone check, so one increment marks both entries and each is
    /// evaluated on its own threshold.
    /// </summary>
    static Achievement_t.del m_FuncSpinZone25 = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.SpinZoneCount) >= 25;
    };
    static Achievement_t.del m_FuncDonut5 = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.DonutCount) >= 5;
    };
    static Achievement_t.del m_FuncDonut25 = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.DonutCount) >= 25;
    };
    static Achievement_t.del m_FuncPerfectDriftLine1 = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.PerfectDriftLineCount) >= 1;
    };
    static Achievement_t.del m_FuncPerfectDriftLine10 = (StatsAndAchievements stats) =>
    {
        return stats.GetStat_Int(GameStatNames.PerfectDriftLineCount) >= 10;
    };
    #endregion

    /// <summary>
    /// Pairs each predicate with the stat it reads; an entry with a null stat name is never marked
    /// by MarkAchievementsForUpdate.
    /// </summary>
    protected Achievement_t [] m_Achievements = {
            new Achievement_t(GameAchievementNames.BuzzControlTower, "Maverick", "Buzz the control tower in World 1.", null, null),
			new Achievement_t(GameAchievementNames.GoodSkills, "Good Skills", "Score over 500,000 points in a level.", null, null),
			new Achievement_t(GameAchievementNames.MadSkills, "Mad Skills", "Score over 1,000,000 points in a level.", null, null),
			new Achievement_t(GameAchievementNames.InsaneSkills, "Insane Skills", "Score over 2,000,000 points in a level.", null, null),
			new Achievement_t(GameAchievementNames.MasterDrifer, "Master Drifter", "Completed the game.", null, null),
			new Achievement_t(GameAchievementNames.SakeBombs, "Sake Bombs", "Fall into the water 5 times.", m_FuncFallenOutOfLevel, GameStatNames.FellIntoWaterCount),
			new Achievement_t(GameAchievementNames.HoonAirlines, "Hoon Airlines", "Spend 2 minutes airborne in Free-Roam.", m_FuncTimeAirborne, GameStatNames.TimeAirborneInFreeRoam),
			new Achievement_t(GameAchievementNames.DoubleRainbow, "Double Rainbow", "Paint your car 20 times in Free-Roam.", m_FuncPaintJob, GameStatNames.PaintJobCount),
			new Achievement_t(GameAchievementNames.CubicRuckus, "Bring the Cubic Ruckus", "Smash 100 blocks in Driftkhana & MTN Drift Tracks.", m_FuncCubesSmashed, GameStatNames.BlocksSmashedCount),
			new Achievement_t(GameAchievementNames.SpinDoctor, "Spin Doctor", "Complete 5 spin-zones in Driftkhana.", m_FuncSpinZone5, GameStatNames.SpinZoneCount),
			new Achievement_t(GameAchievementNames.WashingMachine, "Washing Machine", "Complete 25 spin-zones in Driftkhana.", m_FuncSpinZone25, GameStatNames.SpinZoneCount),
			new Achievement_t(GameAchievementNames.JellyFilledDonuts, "Jelly Donuts", "Complete 5 donuts in Driftkhana.", m_FuncDonut5, GameStatNames.DonutCount),
			new Achievement_t(GameAchievementNames.BaconDonuts, "Bacon Donuts", "Complete 25 donuts in Driftkhana.", m_FuncDonut25, GameStatNames.DonutCount),
			new Achievement_t(GameAchievementNames.TheLongDrift, "The Long Drift", "Do a 10 second continuous drift.", null, null),
			new Achievement_t(GameAchievementNames.DriftLineApprentice, "Drift Line Apprentice", "Complete a perfect drift line.", m_FuncPerfectDriftLine1, GameStatNames.PerfectDriftLineCount),
			new Achievement_t(GameAchievementNames.DriftLineMaster, "Drift Line Master", "Complete 10 perfect drift lines.", m_FuncPerfectDriftLine10, GameStatNames.PerfectDriftLineCount),
			new Achievement_t(GameAchievementNames.MultiplierMaster, "Multiplier Master", "Reach a 15x multiplier.", null, null),
			new Achievement_t(GameAchievementNames.MidnightDrifter, "Midnight Drifter", "Unlock a midnight event.", null, null),
			new Achievement_t(GameAchievementNames.MidnightMaster, "Midnight Master", "Complete all 5 event challenges in a midnight event.", null, null),
			new Achievement_t(GameAchievementNames.TheCompletionist, "The Completionist", "Complete all event challenges in the game.", null, null)
	};

    /// <summary>
    /// Stats whose type is neither Int nor Float are skipped, and the hooks' return values are
    /// ignored, so a failed cache leaves the entry missing and reads return 0.
    /// </summary>
    protected void LoadStats()
    {
        for (int i = 0; i < GameStatNames.allStats.Length; ++i)
        {
            GameStatNames.StatInstance currentStat = GameStatNames.allStats[i];
            if (currentStat.type == GameStatNames.StatType.Int)
            {
                CacheStatFromPlatform_INT(currentStat.id);
            }
            if (currentStat.type == GameStatNames.StatType.Float)
            {
                CacheStatFromPlatform_FLOAT(currentStat.id);
            }
        }
    }

    /// <summary>
    /// The base version always returns true, so Update clears m_bStoreStats after one call; an
    /// override returning false makes Update try again next frame.
    /// </summary>
    virtual protected bool SaveStats()
    {
        for (int i = 0; i < GameStatNames.allStats.Length; ++i)
        {
            GameStatNames.StatInstance currentStat = GameStatNames.allStats[i];
            if (currentStat.type == GameStatNames.StatType.Int)
            {
                SetPlatformStat_INT(currentStat.id);
            }
            if (currentStat.type == GameStatNames.StatType.Float)
            {
                SetPlatformStat_FLOAT(currentStat.id);
            }
        }
        return true;
    }
    public Achievement_t [] Achievements
    {
        get { return m_Achievements; }
    }

    virtual public void Init()
    {
        return;
    }

    /// <summary>
    /// A missing id returns 0. A value stored as a boxed int cannot be unboxed as float, so that
    /// cast throws and the method also returns 0.
    /// </summary>
    public float GetStat_Float(string id)
    {
        object value;
        if (m_LocalStatsCache.TryGetValue(id, out value))
        {
            try
            {
                float result = (float)value;
                return result;
            }
            catch (Exception)
            {
                UnityEngine.Debug.Log("failed to cast stat to int" + id);
                return 0.0f;
            }
        }
        return 0.0f;
    }
    /// <summary>
    /// Same lookup as GetStat_Float; a value stored as a boxed float fails the int unboxing and
    /// yields 0.
    /// </summary>
    public int GetStat_Int(string id)
    {
        object value;
        if (m_LocalStatsCache.TryGetValue(id, out value))
        {
            try
            {
                int result = (int)value;
                return result;
            }
            catch (Exception)
            {
                UnityEngine.Debug.Log("failed to cast stat to int" + id);
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Example: cached 3 plus valueAdd 2 stores 5; with no cached entry the stored value is just
    /// valueAdd. A cached boxed float here makes the int cast throw, and nothing catches it.
    /// </summary>
    virtual public void IncrementStat(string id, int valueAdd)
    {
        if (!m_bStatsValid)
        {
            UnityEngine.MonoBehaviour.print("Skipping IncrmentStat() - Stats haven't downloaded yet");
            return;
        }

        int val = valueAdd;
        object value;
        if (m_LocalStatsCache.TryGetValue(id, out value))
        {
            val += (int)value;

        }
        // Stores a boxed int, so this id must later be read with GetStat_Int.
        m_LocalStatsCache[id] = val; // overwrite if existing.
        m_bStoreStats = true;

        m_bCheckAchievements = true; // this might not be true... but can't hurt to check I think... maybe.

        MarkAchievementsForUpdate(id);
    }
    /// <summary>
    /// C# picks this overload only for float arguments; IncrementStat(id, 1) goes to the int
    /// version and stores a boxed int.
    /// </summary>
    virtual public void IncrementStat(string id, float valueAdd)
    {
        if (!m_bStatsValid)
        {
            UnityEngine.MonoBehaviour.print("Skipping IncrmentStat() - Stats haven't downloaded yet");
            return;
        }

        float val = valueAdd;
        object value;
        if (m_LocalStatsCache.TryGetValue(id, out value))
        {
            val += (float)value;

        }
        m_LocalStatsCache[id] = val; // overwrite if existing.
        m_bStoreStats = true;

        m_bCheckAchievements = true; // this might not be true... but can't hurt to check I think... maybe.

        MarkAchievementsForUpdate(id);
    }

    // Marks achievements associated with a stat to be checked next update
    void MarkAchievementsForUpdate(string statName)
    {
        // Linear scan of the whole table, so every entry tied to the stat is marked, not just the
        // first.
        for (int i = 0; i < Achievements.Length; ++i)
        {
            if (Achievements[i].associatedStat == statName)
            {
                Achievements[i].needsCheck = true;
            }
        }
    }

    /// <summary>
    /// Runs each frame; achievements are evaluated before stats are stored, so a stat change and
    /// the unlocks it causes are handled in the same frame.
    /// </summary>
    virtual protected void Update()
    {
        if (!m_bStatsValid)
        {
            UnityEngine.MonoBehaviour.print("Skipping IncrmentStat() - Stats haven't downloaded yet");
            return;
        }

        // Evaluate for unlocks
        if (m_bCheckAchievements)
        {
            foreach (Achievement_t achievement in m_Achievements)
            {
                if (achievement.EvaluateAchievement != null)
                {
                    if (!achievement.m_bAchieved)
                    {
                        if (achievement.needsCheck)
                        {
                            // The predicate reads the cache, so it sees increments made since the
                            // last frame.
                            if (achievement.EvaluateAchievement(this))
                            {
                                UnityEngine.MonoBehaviour.print("Unlocking achievement: " + achievement.m_strName);
                                UnlockAchievement(achievement.m_strAchievementID);
                            }
                        }
                    }
                }
            }

            // Cleared after one pass; the per-entry needsCheck marks are left as they are.
            m_bCheckAchievements = false;
        }

        if (m_bStoreStats)
        {
            // SaveStats returns success, so the flag is inverted: success clears it and failure
            // keeps it set for a retry.
            m_bStoreStats = !SaveStats();
            if (m_bStoreStats)
            {
                UnityEngine.MonoBehaviour.print("Couldn't upload Stats - nothing sent to server");
            }
        }
    }

    /// <summary>
    /// Matches the first entry with this id. An unknown id does nothing, and an entry already
    /// unlocked is not sent to the platform again.
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {
        foreach (Achievement_t achievement in m_Achievements)
        {
            if (achievement.m_strAchievementID == achievementId)
            {
                if (!achievement.m_bAchieved)
                {
                    achievement.m_bAchieved = true;
                    PlatformUnlockAchievement(achievementId);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Virtual hook for the platform unlock call; does nothing in this class.
    /// </summary>
    virtual public void PlatformUnlockAchievement(string achievementID)
    {
        return;
    }

    /// <summary>
    /// Base hooks do nothing; this one returns false, and LoadStats ignores the result.
    /// </summary>
    virtual protected bool CacheStatFromPlatform_INT(string statID)
    {
        return false;
    }

    virtual protected bool CacheStatFromPlatform_FLOAT(string statID)
    {
        return false;
    }

    virtual protected void SetPlatformStat_INT(string statID)
    {
        return;
    }

    virtual protected void SetPlatformStat_FLOAT(string statID)
    {
        return;
    }
}

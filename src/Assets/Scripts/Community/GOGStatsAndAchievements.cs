using UnityEngine;
using Galaxy.Api;

/// <summary>
/// Derived Stat and Achievement class specifically for GOG.  
/// </summary>
public class GOGStatsAndAchievements : StatsAndAchievements 
{
    // listeners and callbacks
    private UserStatsAndAchievementsRetrieveListener retrieveListener;
	/// <summary>
	/// Created in OnEnable and disposed in OnDisable, the same lifecycle as the listeners in
	/// GOGLeaderboards.
	/// </summary>
	private StatsAndAchievementsStoreListener storeListener;
    private AchievementChangeListener changeListener;

	private static PlatformGOG GOG
	{
		// The cast throws InvalidCastException if the active platform object is not a PlatformGOG.
		get { return (PlatformGOG)Platform.Get(); }
	}

	/// <summary>
	/// Method for initialising when a MonoBehaviour script instance is being loaded.
	/// </summary>
	void OnEnable ()
	{
        // Receiving notifications
        if (retrieveListener == null)
        {
            // Created before the request below so the retrieve callback has a receiver.
            retrieveListener = new UserStatsAndAchievementsRetrieveListener();
		}
        if (storeListener == null)
        {
            storeListener = new StatsAndAchievementsStoreListener();
        }
        if (changeListener == null)
        {
            changeListener = new AchievementChangeListener();
        }

        Debug.Log("Requesting stats and achievements definitions");

        // Request stats and achievements
        try
        {
            // Asynchronous. On success the retrieve listener sets m_bStatsValid, then loads
            // achievements, then stats.
            GalaxyInstance.Stats().RequestUserStatsAndAchievements();
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Stats and achievements definitions could not be retrieved: " + error);
        }
    }

	/// <summary>
	/// Method for disabling the GOG Stats And Achievements.
	/// </summary>
	void OnDisable ()
	{
        // Dispose of the listeners
        if (retrieveListener != null) { retrieveListener.Dispose(); retrieveListener = null; }
        if (storeListener != null) { storeListener.Dispose(); storeListener = null; }
        if (changeListener != null) { changeListener.Dispose(); changeListener = null; }
	}

	/// <summary>
	/// Method for saving out the stats. It should store the achievements on the GOG server as well.
	/// </summary>
	protected override bool SaveStats()
	{
		// The base result is ignored, and this method always returns true.
		base.SaveStats();

		// Store stats and achievements
		if (GOG.IsSignedIn())
		{
			// Skipped when not signed in. The local save in base.SaveStats has already run either
			// way.
			GalaxyInstance.Stats().StoreStatsAndAchievements();
		}
		return true;
    }

    /// <summary>
    /// Method for platform specific achievement unlocking.
    /// </summary>
    public override void PlatformUnlockAchievement(string achievementID)
    {
        try
        {
            GalaxyInstance.Stats().SetAchievement(achievementID);
            // Reached only if SetAchievement did not throw. Sending to the server goes through
            // StoreStatsAndAchievements in SaveStats.
            Debug.Log("Successfully unlocked achievement " + achievementID);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Achievement " + achievementID + " could not be unlocked: " + error);
        }
    }

    /// <summary>
    /// Method for getting the achievement status.
    /// </summary>
    public bool GetAchievementStatus(string achievementID)
    {
        // Stays false if the call throws, which looks the same as a locked achievement.
        bool isAchieved = false;
        try
        {
            uint unlockTime = 0;
            // The unlock time is read but discarded.
            GalaxyInstance.Stats().GetAchievement(achievementID, ref isAchieved, ref unlockTime);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not get status of achievement " + achievementID + " : " + error);
        }

        return isAchieved;
    }

    /// <summary>
    /// Get the display name of the achievement from the GOG server.
    /// </summary>
    public string GetAchievementName(string achievementID)
    {
        // Stays empty if the call throws.
        string name = string.Empty;
        try
        {
            name = GalaxyInstance.Stats().GetAchievementDisplayName(achievementID);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not get name of achievement " + achievementID + " : " + error);
        }

        return name;
    }

    /// <summary>
    /// Get the description of the achievement from the GOG server.
    /// </summary>
    public string GetAchievementDescription(string achievementID)
    {
        string description = string.Empty;
        try
        {
            description = GalaxyInstance.Stats().GetAchievementDescription(achievementID);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not get description of achievement " + achievementID + ": " + error);
        }

        return description;
    }

    /// <summary>
    /// Method for loading the achievements and setting the properties with the retrieved data.
    /// </summary>
    public void LoadAchievements()
    {
        // Makes three SDK calls per achievement. Each call that fails falls back to its default on
        // its own.
        foreach(var achievement in m_Achievements)
        {
            achievement.m_bAchieved = GetAchievementStatus(achievement.m_strAchievementID);
            achievement.m_strName = GetAchievementName(achievement.m_strAchievementID);
            achievement.m_strDescription = GetAchievementDescription(achievement.m_strAchievementID);			
        }
	}
		

	public int GetStatInt(string statID)
	{
		// Stays 0 if the call throws, which looks the same as a stored 0.
		int value = 0;
		try
		{
			value = GalaxyInstance.Stats().GetStatInt(statID);
		}
		catch(GalaxyInstance.Error error)
		{
			Debug.LogWarning("Could not get value of int stat " + statID + " : " + error);
		}

		return value;
	}

	public float GetStatFloat(string statID)
	{
		float value = 0;
		try
		{
			value = GalaxyInstance.Stats().GetStatFloat(statID);
		}
		catch(GalaxyInstance.Error error)
		{
			Debug.LogWarning("Could not get value of float stat " + statID + " : " + error);
		}

		return value;
	}

	public void SetStatInt(string statID, int statValue)
	{
		try
		{
			GalaxyInstance.Stats().SetStatInt(statID, statValue);
		}
		catch(GalaxyInstance.Error error)
		{
			Debug.LogWarning("Could not set value of int stat " + statID + " : " + error);
		}
	}

	public void SetStatFloat(string statID, float statValue)
	{
		try
		{
			GalaxyInstance.Stats().SetStatFloat(statID, statValue);
		}
		catch(GalaxyInstance.Error error)
		{
			Debug.LogWarning("Could not set value of float stat " + statID + " : " + error);
		}
	}

	protected override bool CacheStatFromPlatform_INT(string statID)
	{
		// Returns true even if the read failed and 0 was cached.
		m_LocalStatsCache[statID] = GetStatInt(statID);
		return true;
	}

	protected override bool CacheStatFromPlatform_FLOAT(string statID)
	{
		m_LocalStatsCache[statID] = GetStatFloat(statID);
		return true;
	}

	protected override void SetPlatformStat_INT (string statID)
	{
		object localStat;
		if (m_LocalStatsCache.TryGetValue(statID, out localStat))
		{
			// The cached object must be a boxed int, or the unboxing cast throws. A missing key
			// sends nothing.
			SetStatInt(statID, (int)localStat);
		}
	}

	protected override void SetPlatformStat_FLOAT (string statID)
	{
		object localStat;
		if (m_LocalStatsCache.TryGetValue(statID, out localStat))
		{
			// The cached object must be a boxed float, or the unboxing cast throws. A missing key
			// sends nothing.
			SetStatFloat(statID, (float)localStat);
		}
    }

    #region Listeners
    /// <summary>
    /// Definition of UserStatsAndAchievementsRetrieveListener.  This will respond when there is a callback saying that the stats and achievements have been retrieved.
    /// </summary>
    class UserStatsAndAchievementsRetrieveListener : GlobalUserStatsAndAchievementsRetrieveListener
    {
        public override void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason)
        {
            // Sets the flag on the shared instance reached through PlatformGOG, not on this
            // listener.
            GOG.StatsAndAchievements.m_bStatsValid = false;
			Debug.LogWarning("Stats and achievements definitions for user " + userID + " could not be retrieved: " + failureReason);
        }

        public override void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID)
        {
            GOG.StatsAndAchievements.m_bStatsValid = true;
			GOG.StatsAndAchievements.LoadAchievements();
			GOG.StatsAndAchievements.LoadStats();
            Debug.Log("Stats and achievements definitions retrieved for user " + userID);
        }
    }

    /// <summary>
    /// Definition of StatsAndAchievementsStoreListener.  This will respond when there is a callback saying that the stats and achievements have been stored.
    /// </summary>
    class StatsAndAchievementsStoreListener : GlobalStatsAndAchievementsStoreListener
    {
        public override void OnUserStatsAndAchievementsStoreFailure(IStatsAndAchievementsStoreListener.FailureReason failureReason)
        {
            Debug.LogWarning("Stats and achievements failed to store: " + failureReason);
        }

        public override void OnUserStatsAndAchievementsStoreSuccess()
        {
        }
    }

    /// <summary>
    /// Definition of AchievementChangeListener.  This will respond when there is a callback saying that the achievements has changed.
    /// </summary>
    class AchievementChangeListener : GlobalAchievementChangeListener
    {
        public override void OnAchievementUnlocked(string name)
        {
        }
    }
    #endregion
}

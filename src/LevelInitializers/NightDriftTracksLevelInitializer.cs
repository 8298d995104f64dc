/*
 * Scene components for five night drift tracks. Each sets LevelData.NightDriftTracksPosition to
 * its zero-based slot, 0 to 4, and saves its leaderboard enum. It then calls
 * NightDriftLevelInitializer.Awake, which saves NIGHT_EVENT as the game mode.
 */
using UnityEngine;

public class NightDriftTrack1LevelInitializer : NightDriftLevelInitializer
{
	public override void Awake()
	{
		// Track 1 takes slot 0. The classes below each take the next slot.
		LevelData.NightDriftTracksPosition = 0;
		SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.NightDrift1);
		
		// The base call comes after the track fields, so the night game mode is written last.
		base.Awake();
	}
}

public class NightDriftTrack2LevelInitializer : NightDriftLevelInitializer
{
	public override void Awake()
	{
		LevelData.NightDriftTracksPosition = 1;
		SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.NightDrift2);
		
		base.Awake();
	}
}

public class NightDriftTrack3LevelInitializer : NightDriftLevelInitializer
{
	public override void Awake()
	{
		LevelData.NightDriftTracksPosition = 2;
		SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.NightDrift3);
		
		base.Awake();
	}
}

public class NightDriftTrack4LevelInitializer : NightDriftLevelInitializer
{
	public override void Awake()
	{
		LevelData.NightDriftTracksPosition = 3;
		SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.NightDrift4);
		
		base.Awake();
	}
}

public class NightDriftTrack5LevelInitializer : NightDriftLevelInitializer
{
	public override void Awake()
	{
		LevelData.NightDriftTracksPosition = 4;
		SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.NightDrift5);
		
		base.Awake();
	}
}

/*
 * Scene components for the mountain drift tracks. Each track class sets
 * LevelData.MtnDriftTracksPosition to its zero-based slot, 0 to 3, and saves its leaderboard enum.
 * It then calls MtnDriftLevelInitializer.Awake, which saves DRIFT_MOUNTAIN as the game mode before
 * the empty base Awake runs.
 */
using UnityEngine;

public class MtnDriftLevelInitializer : LevelInitializer
{
	public override void Awake()
	{
		SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.DRIFT_MOUNTAIN);

		base.Awake();
	}
}

public class MtnDriftTrack1MtnDriftLevelInitializer : MtnDriftLevelInitializer
{
    public override void Awake()
    {
        // Track 1 takes slot 0. The next three classes follow the same shape, ending with slot 3
        // for track 4.
        LevelData.MtnDriftTracksPosition = 0;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.MtnDrift1);

        // The base call comes last, so the mountain game mode is written after the track fields.
        base.Awake();
    }
}

public class MtnDriftTrack2MtnDriftLevelInitializer : MtnDriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.MtnDriftTracksPosition = 1;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.MtnDrift2);

        base.Awake();
    }
}

public class MtnDriftTrack3MtnDriftLevelInitializer : MtnDriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.MtnDriftTracksPosition = 2;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.MtnDrift3);

        base.Awake();
    }
}

public class MtnDriftTrack4MtnDriftLevelInitializer : MtnDriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.MtnDriftTracksPosition = 3;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.MtnDrift4);

        base.Awake();
    }
}

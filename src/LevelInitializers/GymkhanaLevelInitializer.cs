/*
 * Scene components for the gymkhana tracks. Each track class sets LevelData.GymkhanaTracksPosition
 * to its zero-based slot and saves its own leaderboard enum. It then chains into
 * GymkhanaLevelInitializer.Awake, which saves FREESTYLE as the game mode, and that in turn calls
 * the empty LevelInitializer.Awake.
 */
using UnityEngine;

public class GymkhanaLevelInitializer : LevelInitializer
{
	public override void Awake()
	{
		// Runs after the derived track class has set its fields, because each override calls base
		// only at its end.
		SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.FREESTYLE);

		base.Awake();
	}
}

public class Gymkhana1GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        // Gymkhana 1 takes slot 0. The eight classes below repeat this shape, each one slot
        // higher, up to slot 8 for Gymkhana 9.
        LevelData.GymkhanaTracksPosition = 0;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana1);

        // Unity calls the most derived Awake override, so this call is what brings in the shared
        // game-mode write.
        base.Awake();
    }
}

public class Gymkhana2GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 1;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana2);

        base.Awake();
    }
}

public class Gymkhana3GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 2;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana3);

        base.Awake();
    }
}

public class Gymkhana4GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 3;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana4);

        base.Awake();
    }
}

public class Gymkhana5GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 4;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana5);

        base.Awake();
    }
}

public class Gymkhana6GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 5;
        // Slot 5 and the Gymkhana6 leaderboard entry are two separate values set together.
        // Renumbering one without the other would save scores under a different track.
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana6);

        base.Awake();
    }
}

public class Gymkhana7GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 6;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana7);

        base.Awake();
    }
}

public class Gymkhana8GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        LevelData.GymkhanaTracksPosition = 7;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana8);

        base.Awake();
    }
}

public class Gymkhana9GymkhanaLevelInitializer : GymkhanaLevelInitializer
{
    public override void Awake()
    {
        // Slot 8 is the highest gymkhana slot set here.
        LevelData.GymkhanaTracksPosition = 8;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Gymkhana9);

        base.Awake();
    }
}

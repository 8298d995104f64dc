/*
 * Scene components for the tutorial tracks. Each sets LevelData.TutorialTracksPosition, slots 0 to
 * 4, and saves its leaderboard enum. The two Driftkhana tutorials share this slot range and take
 * slots 3 and 4. Unlike the other initializers, the game mode is written by each class itself
 * after the base call, because the base classes here do not set it.
 */
using UnityEngine;

public class TutorialLevelInitializer : LevelInitializer
{
	/// <summary>
	/// Only forwards to the empty LevelInitializer.Awake, so it stores nothing.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
	}
}

public class Tutorial1LevelInitializer : TutorialLevelInitializer
{
    public override void Awake()
    {
        LevelData.TutorialTracksPosition = 0;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Tutorial1);

        base.Awake();
        // The mode is written after base.Awake. The base chain sets nothing, so the order has no
        // effect on the stored value.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.TUTORIAL);
    }
}

public class Tutorial2LevelInitializer : TutorialLevelInitializer
{
    public override void Awake()
    {
        LevelData.TutorialTracksPosition = 1;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Tutorial2);

        base.Awake();
        // Writes the raw integer 4 instead of an enum value, unlike Tutorial1 and the Driftkhana
        // tutorials.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 4);
    }
}

public class Tutorial3LevelInitializer : TutorialLevelInitializer
{
    public override void Awake()
    {
        LevelData.TutorialTracksPosition = 2;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.Tutorial3);

        base.Awake();
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 4);
    }
}

public class DriftkhanaTutorial1LevelInitializer : TutorialLevelInitializer
{
    public override void Awake()
    {
        LevelData.TutorialTracksPosition = 3;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.GymkhanaTutorial1);

        base.Awake();
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.TUTORIAL);
    }
}

public class DriftkhanaTutorial2LevelInitializer : TutorialLevelInitializer
{
    public override void Awake()
    {
        LevelData.TutorialTracksPosition = 4;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.GymkhanaTutorial2);

        base.Awake();
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.TUTORIAL);
    }
}

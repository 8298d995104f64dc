/*
 * Ten scene components, one for each drift track, run on Awake to record which track is loaded.
 * Each sets LevelData.DriftTracksPosition to the track's zero-based slot, saves that track's
 * leaderboard enum, and then calls DriftLevelInitializer.Awake, which saves the drift game mode.
 * GameEntryPoint.Start later reads that saved mode to choose its level manager.
 */
using UnityEngine;

public class DriftTrack1DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        // Track 1 takes slot 0. Each class below follows the same pattern one slot higher, ending
        // with slot 9 for track 10.
        LevelData.DriftTracksPosition = 0;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack1);

        // The base call comes after the track fields are set, so the drift game mode is the last
        // value written in this Awake.
        base.Awake();
    }
}

public class DriftTrack2DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 1;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack2);

        base.Awake();
    }
}

public class DriftTrack3DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 2;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack3);

        base.Awake();
    }
}

public class DriftTrack4DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 3;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack4);

        base.Awake();
    }
}

public class DriftTrack5DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 4;
        // Slot 4 and the DriftTrack5 leaderboard entry are set together here. Nothing checks that
        // they agree, so change both when changing either.
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack5);

        base.Awake();
    }
}

public class DriftTrack6DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 5;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack6);

        base.Awake();
    }
}

public class DriftTrack7DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 6;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack7);

        base.Awake();
    }
}

public class DriftTrack8DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 7;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack8);

        base.Awake();
    }
}

public class DriftTrack9DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 8;
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack9);

        base.Awake();
    }
}

public class DriftTrack10DriftLevelInitializer : DriftLevelInitializer
{
    public override void Awake()
    {
        LevelData.DriftTracksPosition = 9;
        // Slot 9 is the highest drift slot set in this file.
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)LevelDataFile.LEADERBOARD_ENUM.DriftTrack10);

        base.Awake();
    }
}

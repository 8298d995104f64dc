/*
 * Trigger-volume menu entries that start a track: when a collider tagged "Car" enters one, it
 * records which track was chosen and begins loading that track's scene. The classes derived from
 * LevelMenuItem first set the inherited leaderboard field in Start before calling base.Start. The
 * night entries also set WorldNumber, which NightLevelMenuItem reads. On entry, each class writes
 * a zero-based track index into a static LevelData field, stores the game mode and leaderboard as
 * ints through SaveGame and saves, clears vibration, and calls AutoFade.LoadLevel with a scene
 * index. Only the LevelMenuItem subclasses call SavePlayerSpawn, placed after the save and before
 * the load.
 */
using UnityEngine;

/// <summary>
/// First drift tutorial entry. The five tutorial entries share LevelData.TutorialTracksPosition:
/// this one is 0, bonus block 1, clipping points 2, donut 3 and spin 4, all saved under
/// GameMode.TUTORIAL_DRIFT_TRACK.
/// </summary>
public class MenuItemDriftTutorial : LevelMenuItem
{
	/// <summary>
	/// The leaderboard is assigned before base.Start, so any use of that field inside
	/// LevelMenuItem.Start sees this track's value rather than whatever it held before; every
	/// subclass here keeps that order.
	/// </summary>
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Tutorial_1;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		// Only colliders tagged "Car" start a load; any other collider entering the trigger is
		// ignored.
		if(hit.CompareTag("Car"))
		{
			// Zero-based slot for this tutorial; it, the mode and the leaderboard are all set
			// before Save is called.
			LevelData.TutorialTracksPosition = 0;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.TUTORIAL_DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Tutorial_1);
			// Save runs after both SetInt calls and ahead of SavePlayerSpawn and the scene load,
			// so the chosen mode and leaderboard are stored before the scene change begins.
			SaveGame.Save();
			
			// SavePlayerSpawn comes from LevelMenuItem, which is why the two MonoBehaviour-based
			// entries at the end of this file do not call it.
			SavePlayerSpawn();
			
			// Called before LoadLevel, so vibration is cleared while this scene is still the
			// active one.
			VibrationSingleton.instance.ClearVibration();
			// The scene comes from the SceneIndexes enum cast to int; the two floats and
			// Color.white are the same in every entry in this file.
			AutoFade.LoadLevel((int)SceneIndexes.TUTORIAL_TRACK_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Takes tutorial slot 3 and sets the tutorial drift mode, but records a Driftkhana leaderboard and
/// loads DRIFTKHANA_TUTORIAL_2_1.
/// </summary>
public class MenuItemDonutTutorial : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Driftkhana_Tutorial_1;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Slot 3 although this class comes second in the file, so tutorial indices follow the
			// track list, not class order.
			LevelData.TutorialTracksPosition = 3;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.TUTORIAL_DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Tutorial_1);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TUTORIAL_2_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Last tutorial slot, 4; like the donut entry, it pairs a Driftkhana leaderboard with
/// GameMode.TUTORIAL_DRIFT_TRACK.
/// </summary>
public class MenuItemSpinTutorial : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Driftkhana_Tutorial_2;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.TutorialTracksPosition = 4;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.TUTORIAL_DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Tutorial_2);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TUTORIAL_2_2,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Tutorial slot 1, paired with Drift_Tutorial_2 and TUTORIAL_TRACK_2.
/// </summary>
public class MenuItemBonusBlockTutorial : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Tutorial_2;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Index 1 sits between the drift tutorial's 0 and clipping points' 2.
			LevelData.TutorialTracksPosition = 1;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.TUTORIAL_DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Tutorial_2);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.TUTORIAL_TRACK_2,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Tutorial slot 2, paired with Drift_Tutorial_3 and TUTORIAL_TRACK_3.
/// </summary>
public class MenuItemClippingPoints : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Tutorial_3;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.TutorialTracksPosition = 2;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.TUTORIAL_DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Tutorial_3);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.TUTORIAL_TRACK_3,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Gymkhana entries 6 to 9 store the track number minus one in GymkhanaTracksPosition, so track 6
/// stores 5, together with GameMode.DRIFTKHANA and the matching Driftkhana_Track leaderboard.
/// </summary>
public class MenuItem_Gymkhana6 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Driftkhana_Track_6;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Index 5 for track 6; slot 0 of this same field is written by
			// TutorialMenuItemDriftkhana1 near the end of the file.
			LevelData.GymkhanaTracksPosition = 5;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFTKHANA);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Track_6);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TRACK_6,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Same pattern for track 7, index 6.
/// </summary>
public class MenuItem_Gymkhana7 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Driftkhana_Track_7;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.GymkhanaTracksPosition = 6;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFTKHANA);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Track_7);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TRACK_7,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Same pattern for track 8, index 7.
/// </summary>
public class MenuItem_Gymkhana8 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Driftkhana_Track_8;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.GymkhanaTracksPosition = 7;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFTKHANA);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Track_8);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TRACK_8,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Same pattern for track 9, index 8, the highest gymkhana index in this file.
/// </summary>
public class MenuItem_Gymkhana9 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Driftkhana_Track_9;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.GymkhanaTracksPosition = 8;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFTKHANA);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Track_9);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TRACK_9,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Drift tracks 1 to 10 map to DriftTracksPosition 0 to 9 and to DRIFT_TRACK_WORLD_1 through
/// DRIFT_TRACK_WORLD_10, all under GameMode.DRIFT_TRACK.
/// </summary>
public class MenuItemDriftTrack1 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_1;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// This writes the same slot 0, mode, leaderboard and scene as
			// TutorialMenuItemDriftTrack1, which differs only in skipping the spawn save.
			LevelData.DriftTracksPosition = 0;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_1);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack2 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_2;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Track 2 stores 1; from here on the pattern is the same, with each leaderboard and
			// scene number one above the index.
			LevelData.DriftTracksPosition = 1;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_2);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_2,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack3 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_3;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 2;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_3);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_3,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack4 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_4;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 3;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_4);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_4,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack5 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_5;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Track 5 stores 4, as in 5 minus 1.
			LevelData.DriftTracksPosition = 4;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_5);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_5,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack6 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_6;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 5;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_6);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_6,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack7 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_7;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 6;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_7);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_7,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack8 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_8;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 7;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_8);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_8,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack9 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_9;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 8;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_9);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_9,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemDriftTrack10 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Drift_Track_10;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Track 10 stores 9, the last drift slot set in this file.
			LevelData.DriftTracksPosition = 9;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_10);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_10,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Mountain tracks have their own index, MtnDriftTracksPosition 0 to 3, but save the same
/// GameMode.DRIFT_TRACK as the regular drift tracks; only the Mountain leaderboard and the
/// MTN_DRIFT scene tell them apart.
/// </summary>
public class MenuItemMountainDriftTrack1 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Mountain_Drift_Track_1;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.MtnDriftTracksPosition = 0;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Mountain_Drift_Track_1);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.MTN_DRIFT_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrack2 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Mountain_Drift_Track_2;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.MtnDriftTracksPosition = 1;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Mountain_Drift_Track_2);
			SaveGame.Save();
			
			SavePlayerSpawn();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.MTN_DRIFT_2,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrack3 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Mountain_Drift_Track_3;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Mountain track 3 stores 2.
			LevelData.MtnDriftTracksPosition = 2;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Mountain_Drift_Track_3);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.MTN_DRIFT_3,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrack4 : LevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Mountain_Drift_Track_4;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.MtnDriftTracksPosition = 3;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Mountain_Drift_Track_4);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.MTN_DRIFT_4,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Night entries derive from NightLevelMenuItem, whose Start picks locked or unlocked visuals from
/// WorldNumber.
/// </summary>
public class MenuItemMountainDriftTrackNight1 : NightLevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Night_Drift_Track_1;
        // WorldNumber must be set before base.Start, because NightLevelMenuItem.Start reads it
        // right after its own base call; world 0 goes with night slot 0 and NEON_DRIFT_WORLD_1.
        WorldNumber = 0;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.NightDriftTracksPosition = 0;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Night_Drift_Track_1);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.NEON_DRIFT_WORLD_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrackNight2 : NightLevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Night_Drift_Track_2;
        // In each night entry, WorldNumber equals NightDriftTracksPosition; both are 1 here.
        WorldNumber = 1;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.NightDriftTracksPosition = 1;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Night_Drift_Track_2);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.NEON_DRIFT_WORLD_2,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrackNight3 : NightLevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Night_Drift_Track_3;
        WorldNumber = 2;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.NightDriftTracksPosition = 2;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Night_Drift_Track_3);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.NEON_DRIFT_WORLD_3,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrackNight4 : NightLevelMenuItem
{
	public override void Start()
	{
		leaderboard = Leaderboard.Night_Drift_Track_4;
        WorldNumber = 3;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.NightDriftTracksPosition = 3;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Night_Drift_Track_4);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.NEON_DRIFT_WORLD_4,0.9f, 1.0f, Color.white);	
		}		
	}
}

public class MenuItemMountainDriftTrackNight5 : NightLevelMenuItem
{
	public override void Start()
	{
        leaderboard = Leaderboard.Night_Drift_Track_5;
        // World 4 is the last night entry; its unlock message reads "world 5" because
        // NightLevelMenuItem adds one.
        WorldNumber = 4;
		base.Start();
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.NightDriftTracksPosition = 4;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Night_Drift_Track_5);
			SaveGame.Save();
			
			SavePlayerSpawn();
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.NEON_DRIFT_WORLD_5, 0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Derives from MonoBehaviour, not LevelMenuItem, so it has no Start, no leaderboard field and no
/// SavePlayerSpawn call; on entry it goes straight from saving to loading Driftkhana track 1.
/// </summary>
public class TutorialMenuItemDriftkhana1 : MonoBehaviour
{
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			// Slot 0 of the gymkhana index, below the 5 to 8 used by the Gymkhana6 to Gymkhana9
			// entries.
			LevelData.GymkhanaTracksPosition = 0;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFTKHANA);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Track_1);
			SaveGame.Save();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TRACK_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

/// <summary>
/// Same shape as the entry above, writing MenuItemDriftTrack1's values without the spawn save.
/// </summary>
public class TutorialMenuItemDriftTrack1 : MonoBehaviour
{
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Car"))
		{
			LevelData.DriftTracksPosition = 0;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameMode.DRIFT_TRACK);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Drift_Track_1);
			SaveGame.Save();
			
			VibrationSingleton.instance.ClearVibration();
			AutoFade.LoadLevel((int)SceneIndexes.DRIFT_TRACK_WORLD_1,0.9f, 1.0f, Color.white);	
		}		
	}
}

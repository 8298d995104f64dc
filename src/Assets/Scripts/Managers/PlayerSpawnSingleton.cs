/*
 * Keeps a single persistent object that tracks which overworld world the player is in and where to
 * spawn. Awake or the lazy instance getter registers the first instance and keeps it across scene
 * loads; later copies are destroyed. InitWorldLocations loads the saved world and reads the eight
 * spawn markers, and world boundaries call SetCurrentWorld to save moves into unlocked worlds.
 * Spawn queries return a one-shot level-set location if one was given, and otherwise the current
 * world's marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSpawnSingleton : MonoBehaviour
{
	#region Constants

	/// <summary>
	/// These are indices into the spawn lists and the saved world value; GetCurrentWorldNumber
	/// reports them one higher, so WORLD_3 (2) is world 3.
	/// </summary>
	public const int WORLD_1 = 0;
	public const int WORLD_2 = 1;
	public const int WORLD_3 = 2;
	public const int WORLD_4 = 3;
	public const int WORLD_5 = 4;
	public const int WORLD_6 = 5;
	public const int WORLD_TUTORIAL_1 = 6;
	public const int WORLD_TUTORIAL_2 = 7;
	#endregion

	#region Properties

    public static PlayerSpawnSingleton instance
    {
		get
		{
			// When Awake has not run yet, finds an instance in the scene and sets it up the same
			// way Awake would.
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<PlayerSpawnSingleton>();
				DontDestroyOnLoad(_instance.gameObject);
				_instance.Init();
				return _instance;
			}
			else
			{
				return _instance;
			}
		}
    }

	#endregion

	#region Member Functions

    void Awake()
    {
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
			Init();
		}
		else
		{
			// Any later copy destroys its own GameObject, leaving the first instance in place.
			if (this != _instance)
			{
				Destroy(this.gameObject);
			}
		}
    }

    public void Init()
    {
		print("PlayerSpawnSingleton Initialized");

	}

	public int GetCurrentWorldNumber()
	{
		return currentWorldIndex + 1;
	}

	/// <summary>
	/// Must run before any spawn query that has no level-set location, because it creates the lists
	/// those queries index.
	/// </summary>
	public void InitWorldLocations()
	{
		// With nothing saved, the player starts at WORLD_TUTORIAL_1 (6).
		currentWorldIndex = SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, PlayerSpawnSingleton.WORLD_TUTORIAL_1);
		if(!CheckWorldUnlocked(currentWorldIndex)) //if the world is locked because of some random issue, spawn the player back at the FIRST world
		{
			currentWorldIndex = WORLD_1;
		}
		Debug.Log("Current World: " + currentWorldIndex); //dont comment out ever, if people report a player spawned in the wrong place, this is the only way to figure out the internal used index value

		OverworldSpawnPositions = new List<Vector3>();
		OverworldSpawnRotations = new List<Quaternion>();

		// Markers are added in the same order as the WORLD_ constants that index these lists, and
		// each marker must exist under SpawnLocations.
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/World1Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/World2Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/World3Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/World4Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/World5Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/World6Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/Tutorial1Spawn").transform.position);
		OverworldSpawnPositions.Add(GameObject.Find("SpawnLocations/Tutorial2Spawn").transform.position);

		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/World1Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/World2Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/World3Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/World4Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/World5Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/World6Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/Tutorial1Spawn").transform.rotation);
		OverworldSpawnRotations.Add(GameObject.Find("SpawnLocations/Tutorial2Spawn").transform.rotation);
	}

	/// <summary>
	/// Only an unlocked world is stored and saved; a locked one is only logged, and
	/// currentWorldIndex stays unchanged.
	/// </summary>
	public void SetCurrentWorld(int worldIndex)
	{
		print(worldIndex + 1);
		if(CheckWorldUnlocked(worldIndex))
		{
			currentWorldIndex = worldIndex;
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, currentWorldIndex);
			SaveGame.Save();
			Debug.Log("VALID: Entered World " + (worldIndex + 1));
		}
		else
		{
			Debug.Log("INVALID: Entered World " + (worldIndex + 1));
		}
	}

	/// <summary>
	/// Only WORLD_2 to WORLD_6 are gated, each by its saved unlock flag, which defaults to locked.
	/// WORLD_1, the tutorials and any other index count as unlocked.
	/// </summary>
	private bool CheckWorldUnlocked(int worldIndex)
	{
		if(worldIndex == WORLD_2 && SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 0)
		{
			return false;
		}
		if (worldIndex == WORLD_3 && SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 0) == 0)
		{
			return false;
		}
		if (worldIndex == WORLD_4 && SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, 0) == 0)
		{
			return false;
		}
		if (worldIndex == WORLD_5 && SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_IS_UNLOCKED, 0) == 0)
		{
			return false;
		}
		if (worldIndex == WORLD_6 && SaveGame.GetInt(PlayerPrefsConstants.WORLD_6_IS_UNLOCKED, 0) == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The stored pose takes priority over the world marker for the next spawn and is cleared once
	/// its rotation is read.
	/// </summary>
	public void SetLevelSpawnLocation(Transform theTransform)
	{
		if(theTransform != null)
		{
			LevelSpawnPosition = theTransform.position;
			LevelSpawnRotation = theTransform.rotation;
		}
		else
		{
			Debug.Log("Must create PlayerSpawnPosition");
		}
	}

	public Vector3 GetOverworldSpawnPosition()
	{
        Vector3 location;

		// Vector3.zero means no level location, so a level spawn exactly at the origin is treated
		// as unset.
		if(LevelSpawnPosition != Vector3.zero)//spawn from the level set location
		{
            location = LevelSpawnPosition;
		}
		else//spawn from the latest world
		{
            location = OverworldSpawnPositions[currentWorldIndex];
		}
        return location;
    }

	public Quaternion GetOverworldSpawnRotation()
	{
        Quaternion rotation;

		// Reading the rotation uses up the level location, so callers must read the position
		// first.
		if(LevelSpawnPosition != Vector3.zero)//spawn from the level set location
		{
			rotation = LevelSpawnRotation;
			ResetLevelSpawnLocation();
		}
		else//spawn from the latest world
		{
			rotation = OverworldSpawnRotations[currentWorldIndex];
		}
        return rotation;
    }

    void OnApplicationQuit()
	{
		ResetLevelSpawnLocation();

		// Logs the saved world index, or 666 if none was ever saved.
		Debug.Log("GAME QUIT - LAST WORLD INDEX: " + SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, 666));
	}

	public void ResetLevelSpawnLocation()
	{
		LevelSpawnPosition = Vector3.zero;
		LevelSpawnRotation = Quaternion.identity;
	}

	#endregion

	#region Member Variables

	/// <summary>
	/// Zero-based index into both spawn lists.
	/// </summary>
	private int currentWorldIndex;
	private static PlayerSpawnSingleton _instance;
	private List<Vector3> OverworldSpawnPositions;
	private List<Quaternion> OverworldSpawnRotations;

	private Vector3 LevelSpawnPosition = Vector3.zero;
	private Quaternion LevelSpawnRotation = Quaternion.identity;

	#endregion
}

/*
 * Keeps track of which per-world challenge menu entries are unlocked and shows or hides their menu
 * objects to match. The constructor runs its loaders in order: the level list is created first,
 * because loading the menu objects queries it straight away through isChallengeUnlocked. Track and
 * world numbers are 1-based throughout, so world 1 maps to list index 0. Unlock state is kept
 * through SaveGame, under key strings built from a Leaderboard value plus a fixed suffix.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeManager 
{
	/// <summary>
	/// isChallengeUnlocked needs a stored value of exactly 1, while isWorldObstacleUnlocked treats
	/// any nonzero value as unlocked.
	/// </summary>
	private const int UNLOCKED = 1;
	private const int LOCKED = 0;

	/// <summary>
	/// Indexed in step with challengeGameObjects: entry i holds the save key and value for world
	/// i+1.
	/// </summary>
	private List<Level> ChallengeTrackList;
	private List<GameObject> challengeGameObjects;
	private List<GameObject> unlockableObstacleGameObjects;

	public ChallengeManager()
	{
		LoadChallenges();
		LoadChallengeGameObjects();
		LoadUnlockableObstacleGameObjects();
	}

	public void UnlockChallenge(int trackNumber)
	{
		// Marks the entry at trackNumber-1, so track 1 is index 0, and writes every entry before
		// the matching menu object is revealed. A number outside the list range makes the List
		// indexer throw ArgumentOutOfRangeException.
		ChallengeTrackList[trackNumber - 1].playerPrefsValue = ChallengeManager.UNLOCKED;
		Save();
		Debug.Log("challenge unlocked");
		challengeGameObjects[trackNumber - 1].SetActive(true);
	}

	public bool isChallengeUnlocked (int WorldNumber)
	{
		return (ChallengeTrackList[WorldNumber - 1].playerPrefsValue == ChallengeManager.UNLOCKED);
	}

	public bool isWorldObstacleUnlocked (Leaderboard leaderboardEntry)
	{
		// Reads the passed key with a default of 0, so a key that was never written counts as
		// locked.
		int value = SaveGame.GetInt(GetChallengeString(leaderboardEntry), 0);
		if (value == LOCKED)   // LOCKED == 0, Comparing with the unlocked key as bool value
		{
			return false;
		}
		return true;
	}



	private void LoadChallenges()
	{
		ChallengeTrackList = new List<Level>();
	}

	private void LoadChallengeGameObjects()
	{
		challengeGameObjects = new List<GameObject>();

		// GameObject.Find only returns active objects, and the chain throws if World1, its Levels
		// child or MenuItemChallenge1 is missing. The overworld map objects must therefore exist
		// and be active when the constructor runs.
		challengeGameObjects.Add(GameObject.Find("World1").transform.Find("Levels").Find("MenuItemChallenge1").gameObject);
		challengeGameObjects[0].SetActive(isChallengeUnlocked(Constants.WORLD_1_CONSTANT));

		challengeGameObjects.Add(GameObject.Find("World2").transform.Find("Levels").Find("MenuItemChallenge1").gameObject);
		challengeGameObjects[1].SetActive(isChallengeUnlocked(Constants.WORLD_2_CONSTANT));

		challengeGameObjects.Add(GameObject.Find("World3").transform.Find("Levels").Find("MenuItemChallenge1").gameObject);
		challengeGameObjects[2].SetActive(isChallengeUnlocked(Constants.WORLD_3_CONSTANT));
	}

	private void LoadUnlockableObstacleGameObjects()
	{

	}

	public void Save()
	{
		foreach (Level level in ChallengeTrackList)
		{
			// Writes every entry, not just the one that changed.
			SaveGame.SetInt(level.playerPrefsKey, level.playerPrefsValue);
		}
	}

	public string GetChallengeString(Leaderboard leaderboardEntry)
	{
		// Builds the key that isWorldObstacleUnlocked reads; an entry whose ToString gives X
		// becomes "X_IS_PASSED".
		return leaderboardEntry.ToString() + "_IS_PASSED";
	}

	public static string GetChallengeUnlockedString(Leaderboard leaderboardEntry)
	{
		// Same pattern with the _IS_UNLOCKED suffix; being static, it can be called without an
		// instance.
		return leaderboardEntry.ToString() + "_IS_UNLOCKED";
	}
}

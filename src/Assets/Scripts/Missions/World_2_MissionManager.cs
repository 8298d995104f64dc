/*
 * Builds the second world's missions from saved progress and ties them to objects in the scene.
 * The constructor runs the base LoadMissions first and then takes the total from getNumMissions.
 * It reads the saved completed count and writes the remaining count into the world's TextMesh.
 * Each Load*Missions override appends one mission object per stored key, seeded with the integer
 * saved under that key. UnlockWorldObstacle and SaveCompletedMissions write back to the same
 * SaveGame store: the first opens world 3, and the second persists the counter read here.
 */
using UnityEngine;

public class World_2_MissionManager : WorldMissionManager
{
	public World_2_MissionManager()
	{
		LoadMissions ();

		// The total is taken only after LoadMissions has run, so it reflects whatever that call
		// loaded.
		TOTAL_NUMBER_OF_MISSIONS = getNumMissions ();

		CURRENT_WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;

		// A missing key yields 0, so a fresh save shows the full total as remaining.
		completedMissions = SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_COMPLETED_MISSIONS, 0);

		// GameObject.Find returns null when no active object matches this path, and calling
		// GetComponent on that null throws. The scene must therefore contain this path with a
		// TextMesh on it when the constructor runs.
		missionDisplayText = GameObject.Find ("World2/MissionDisplay/Text").GetComponent<TextMesh> ();
		// Shows the missions left rather than those done: a total of 21 with 4 completed displays
		// "17".
		missionDisplayText.text = "" + (TOTAL_NUMBER_OF_MISSIONS - completedMissions);

		// In this constructor the check runs before worldUnlockingAnimation is assigned on the
		// next line, so anything the check reads from that field is not yet set by this
		// constructor.
		CheckAllMissionsComplete ();

		// The animation object sits on world 3's bridge entrance, the world this one opens.
		worldUnlockingAnimation = GameObject.Find ("World3/BridgeEntrance").GetComponent<WorldUnlockingAnimation> ();

	}

	/// <summary>
	/// Finishing this world stores world 3's unlocked flag and also records its unlock animation as
	/// already played in the saved data.
	/// </summary>
	public override void UnlockWorldObstacle ()
	{
		SaveGame.SetInt (PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, WorldUnlocker.UNLOCKED);
		SaveGame.SetInt (PlayerPrefsConstants.WORLD_3_HAS_UNLOCKED_ANIMATION_PLAYED, WorldUnlocker.HAS_PLAYED);
	}
		
	/// <summary>
	/// Writes to the same key the constructor reads, so the completed counter survives a reload.
	/// </summary>
	public override void SaveCompletedMissions ()
	{
		SaveGame.SetInt (PlayerPrefsConstants.WORLD_2_COMPLETED_MISSIONS, completedMissions);
	}

	/// <summary>
	/// Seven drift entries. Each passes its key and also looks up its saved value under that same
	/// key, defaulting to 0, so an ID and its stored state stay paired.
	/// </summary>
	public override void LoadDriftMissions () {

		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_1,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_1, 0)));
		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_2,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_2, 0)));
		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_3,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_3, 0)));
		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_4,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_4, 0)));
		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_5,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_5, 0)));
		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_6,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_6, 0)));
		driftMissionList.Add (new DriftMission(PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_7,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_7, 0)));
	}

	public override void LoadSpinMissions () {
		spinMissionList.Add (new SpinMission(PlayerPrefsConstants.WORLD_2_MISSION_SPIN_1,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_SPIN_1, 0)));
		spinMissionList.Add (new SpinMission(PlayerPrefsConstants.WORLD_2_MISSION_SPIN_2,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_SPIN_2, 0)));
		spinMissionList.Add (new SpinMission(PlayerPrefsConstants.WORLD_2_MISSION_SPIN_3,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_SPIN_3, 0)));
	}

	/// <summary>
	/// Nine donut entries make the largest group here. With 7 drift, 3 spin, 1 jump and 1 swag
	/// entry, these overrides add 21 missions.
	/// </summary>
	public override void LoadDonutMissions () {
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_1,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_1, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_2,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_2, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_3,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_3, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_4,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_4, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_5,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_5, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_6,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_6, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_7,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_7, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_8,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_8, 0)));
		donutMissionList.Add (new DonutMission(PlayerPrefsConstants.WORLD_2_MISSION_DONUT_9,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_DONUT_9, 0)));
	}

	public override void LoadJumpMissions () {
		jumpMissionList.Add (new JumpMission(PlayerPrefsConstants.WORLD_2_MISSION_JUMP_BETWEEN_CONTAINERS,SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_JUMP_BETWEEN_CONTAINERS, 0)));
	}

	public override void LoadSwagMissions () {

		// The hidden-swag mission takes two key/value pairs: its own stored value and a separate
		// progress value, each defaulting to 0.
		swagMissionList.Add (new SwagMission(PlayerPrefsConstants.WORLD_2_MISSION_FIND_HIDDEN_SWAG, SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_FIND_HIDDEN_SWAG, 0), PlayerPrefsConstants.WORLD_2_MISSION_FIND_HIDDEN_SWAG_PROGRESS, SaveGame.GetInt (PlayerPrefsConstants.WORLD_2_MISSION_FIND_HIDDEN_SWAG_PROGRESS, 0)));

	}




}

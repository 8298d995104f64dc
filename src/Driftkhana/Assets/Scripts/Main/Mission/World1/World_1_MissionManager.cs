/*
 * Sets up world 1's missions. The constructor loads the missions, takes their count, restores the
 * saved completed count, shows how many remain on a scene text mesh and then checks for
 * completion. The overrides fill the inherited drift, jump and swag lists from saved values and
 * write the keys that unlock world 2.
 */
using UnityEngine;

public class World_1_MissionManager: WorldMissionManager {

	public World_1_MissionManager() {

		LoadMissions ();
		TOTAL_NUMBER_OF_MISSIONS = getNumMissions ();
		CURRENT_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_1_CONST;
		
		// Defaults to 0 when nothing has been saved yet.
		completedMissions = SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_COMPLETED_MISSIONS, 0);

		missionDisplayText = GameObject.Find ("World1/MissionDisplay/Text").GetComponent<TextMesh> ();
		// Shows missions left, for example 8 total with 3 completed displays 5.
		missionDisplayText.text = "" + (this.TOTAL_NUMBER_OF_MISSIONS - this.completedMissions);

		CheckAllMissionsComplete ();

		// Find returns null if the path is absent, so GetComponent would then throw.
		worldUnlockingAnimation = GameObject.Find ("DriftkhanaTutorial/BridgeEntrance").GetComponent<WorldUnlockingAnimation> ();

	}

	/// <summary>
	/// Saves world 2 as unlocked and marks its unlock animation as already played.
	/// </summary>
	public override void UnlockWorldObstacle() {
		SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, WorldUnlocker.UNLOCKED);
		SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_HAS_UNLOCKED_ANIMATION_PLAYED, WorldUnlocker.HAS_PLAYED);
	}

	/// <summary>
	/// Uses the same key that the constructor reads back.
	/// </summary>
	public override void SaveCompletedMissions() {
		SaveGame.SetInt(PlayerPrefsConstants.WORLD_1_COMPLETED_MISSIONS, completedMissions);
	}

	/// <summary>
	/// Each mission is built from its key and the value saved under that same key, or 0 if none was
	/// saved.
	/// </summary>
	public override void LoadDriftMissions(){
		driftMissionList.Add (new DriftMission (
			PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS, 0)
		));
		driftMissionList.Add (new DriftMission (
			PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_CRANE,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_CRANE, 0)
		));
		driftMissionList.Add (new DriftMission (
			PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_LAMPS,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_LAMPS, 0)
		));
		driftMissionList.Add (new DriftMission (
			PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_DIGGER,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_DIGGER, 0)
		));
		driftMissionList.Add (new DriftMission (
			PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS_JUMP,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS_JUMP, 0)
		));
	}
	
	/// <summary>
	/// World 1 adds no spin or donut missions.
	/// </summary>
	public override void LoadSpinMissions(){
		

	}
	
	public override void LoadDonutMissions(){
		
	}
	
	public override void LoadJumpMissions(){
		jumpMissionList.Add (new JumpMission (
			PlayerPrefsConstants.WORLD_1_MISSION_JUMP_1,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_JUMP_1, 0)
		));
		jumpMissionList.Add (new JumpMission (
			PlayerPrefsConstants.WORLD_1_MISSION_JUMP_2,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_JUMP_2, 0)
		));
	}
	
	/// <summary>
	/// Carries two saved values: the mission's own value and a separate progress value, each 0 by
	/// default.
	/// </summary>
	public override void LoadSwagMissions(){
		swagMissionList.Add (new SwagMission(
			PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG, 0),
			PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG_PROGRESS,
			SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG_PROGRESS, 0)
		));
	}
}

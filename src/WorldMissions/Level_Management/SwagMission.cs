using UnityEngine;

/// <summary>
/// Swag mission.
/// This class has some more logic than the other world missions
/// A missiong is defined as complete when you gain 5 swags in a world,
/// Please see Mission.cs
/// </summary>
public class SwagMission : Mission {

	// The PlayerPrefs String that holds the number of swag items collected. 0 to 4.
	public string playerPrefsKey_Progress;

	// Ints 0 to 4. The number of swag items collected.
	public int playerPrefsValue_Progress;
	
	// Where to set the Goal #
	public int GOAL = 5;


	/// <summary>
	/// Progress starts from the value passed in, normally the saved count.
	/// </summary>
	public SwagMission (string playerPrefsKey, int playerPrefsValue, 
					    string playerPrefsKey_Progress, int playerPrefsValue_Progress) : base(playerPrefsKey, playerPrefsValue) {
		this.playerPrefsKey_Progress = playerPrefsKey_Progress;
		this.playerPrefsValue_Progress = playerPrefsValue_Progress;
	}
	

	/// <summary>
	/// Increments the progress through the missions.
	/// </summary>
	/// <returns><c>false</c>, if progress is completed, <c>true</c> otherwise.</returns>
	public bool IncrementProgress() {
		// The call made at GOAL - 1 returns false without storing GOAL, so with GOAL 5 the
		// progress stays within 0 to 4. The caller treats false as completion. A value already at
		// GOAL returns true.
		if (playerPrefsValue_Progress == GOAL) {
			Debug.Log ("Warning: already reached the goal # of swag");
			return true;
		}
		if (playerPrefsValue_Progress == GOAL - 1) {
			Debug.Log ("Log: goal reached");
			return false;
		}
		playerPrefsValue_Progress += 1;
		Debug.Log ("Log: swag increment successful. Count: " + playerPrefsValue_Progress + "/" + GOAL);
		return true;
	}
}

using UnityEngine;

public class SmashMission : Mission {

    // The PlayerPrefs String that holds the number of blocks smashed.
    public string playerPrefsKey_Progress;

    // The number of blocks smashed.
    public int playerPrefsValue_Progress;
    
    // Where to set the Goal #
    public int GOAL = 8;


    /// <summary>
    /// Progress starts from the value passed in, normally the saved count.
    /// </summary>
    public SmashMission (string playerPrefsKey, int playerPrefsValue, 
						 string playerPrefsKey_Progress, int playerPrefsValue_Progress) : base(playerPrefsKey, playerPrefsValue) {
		this.playerPrefsKey_Progress = playerPrefsKey_Progress;
		this.playerPrefsValue_Progress = playerPrefsValue_Progress;
	}
	

	/// <summary>
	/// Increments the progress through the missions.
	/// </summary>
	/// <returns><c>false</c>, if progress is completed, <c>true</c> otherwise.</returns>
	public bool IncrementProgress() {
		// At GOAL, returns true with nothing changed. At GOAL - 1, returns false without
		// incrementing, so this method never stores more than GOAL - 1. For example, with GOAL 8,
		// seven increments reach 7 and the next call returns false.
		if (playerPrefsValue_Progress == GOAL) {
			Debug.Log ("Warning: already reached the goal # of blocks");
			return true;
		}
		if (playerPrefsValue_Progress == GOAL - 1) {
			Debug.Log ("Log: goal reached");
			return false;
		}
		playerPrefsValue_Progress += 1;
		Debug.Log ("Log: block increment successful. Count: " + playerPrefsValue_Progress + "/" + GOAL);
		return true;
	}
}

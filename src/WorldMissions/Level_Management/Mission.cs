/// <summary>
/// Mission.
/// A parent class for all the world mission types
/// This class only contains a couple basic ideas, there's no substantial code here.
/// Abstract daddy class =)
/// Check SwagMission.cs for more complicated missions.
/// </summary>
public abstract class Mission {
	
	// The PlayerPrefs String for either 1 or 0. Whether is is complete or not.
	public string playerPrefsKey;

	// either 1 or 0. is complete or not
	public int playerPrefsValue;



	/// <summary>
	/// Both values are stored as given; the manager treats playerPrefsValue 0 as LOCKED and 1 as
	/// UNLOCKED.
	/// </summary>
	public Mission (string playerPrefsKey, int playerPrefsValue) {
		this.playerPrefsKey = playerPrefsKey;
		this.playerPrefsValue = playerPrefsValue;
	}
}

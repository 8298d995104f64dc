using UnityEngine;

public abstract class World {

	// Number of missions unlocked, if this number == World.TOTAL_NUMBER_OF_MISSIONS, then we have unlocked the bridge
	private int missionsUnlocked;
	
	protected World() {
	}
	
	public virtual void Update() {
	}
	
	public virtual void UnlockMission (int missionConstant) {
	}

	public virtual void CheckTracksUnlocked () {
	}
}

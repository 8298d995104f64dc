/*
 * Points the shared jump-mission checker at world 5's third jump key, set before base.Start runs.
 */
using UnityEngine;

public class World5_Jump_Mission_3 : JumpMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_5_MISSION_JUMP_3;
		
		base .Start ();
	}
}

/*
 * Points the shared jump-mission checker at world 4's first jump key, set before base.Start runs.
 */
using UnityEngine;

public class World4_Jump_Mission_1 : JumpMissionChecker {

	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_4_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_4_MISSION_JUMP_1;
	
		base .Start ();
	}
}

/*
 * Points the shared jump-mission checker at world 3's fifth jump key, set before base.Start runs.
 */
using UnityEngine;

public class World3_Jump_Mission_5 : JumpMissionChecker {

	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_3_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_3_MISSION_JUMP_5;
		
		base .Start ();
	}
}

/*
 * Points the shared spin-mission checker at world 4's first spin key, set before base.Start runs.
 */
using UnityEngine;

public class World4_Spin_Mission_1 : SpinMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_4_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_4_MISSION_SPIN_1;
		
		base .Start ();
	}
}

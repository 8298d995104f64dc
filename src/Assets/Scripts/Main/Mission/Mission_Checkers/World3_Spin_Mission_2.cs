/*
 * Points the shared spin-mission checker at world 3's second spin key, set before base.Start runs.
 */
using UnityEngine;

public class World3_Spin_Mission_2 : SpinMissionChecker {

	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_3_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_3_MISSION_SPIN_2;
		
		base .Start ();
	}
}

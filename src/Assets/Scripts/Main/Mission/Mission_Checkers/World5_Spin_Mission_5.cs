/*
 * Points the shared spin-mission checker at world 5's fifth spin key, set before base.Start runs.
 */
using UnityEngine;


public class World5_Spin_Mission_5 : SpinMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants.WORLD_5_MISSION_SPIN_5;
		
		base.Start ();
	}
}

/*
 * Points the shared drift-mission checker at world 5's first drift key, set before base.Start
 * runs.
 */
using UnityEngine;

public class World5_Drift_Mission_1 : DriftMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants.WORLD_5_MISSION_DRIFT_1;
		
		base.Start ();
	}
}

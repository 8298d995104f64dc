/*
 * Points the shared drift-mission checker at world 4's third drift key, set before base.Start
 * runs.
 */
using UnityEngine;

public class World4_Drift_Mission_3 : DriftMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_4_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants.WORLD_4_MISSION_DRIFT_3;
		
		base.Start ();
	}
}

/*
 * Points the shared donut-mission checker at world 4's third donut key, set before base.Start
 * runs.
 */
using UnityEngine;

public class World4_Donut_Mission_3 : DonutMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_4_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants.WORLD_4_MISSION_DONUT_3;
		
		base.Start ();
	}
}

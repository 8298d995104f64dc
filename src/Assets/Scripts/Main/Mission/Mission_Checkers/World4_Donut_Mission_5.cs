/*
 * Points the shared donut-mission checker at world 4's fifth donut key, set before base.Start
 * runs.
 */
using UnityEngine;

public class World4_Donut_Mission_5 : DonutMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_4_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants.WORLD_4_MISSION_DONUT_5;
		
		base.Start ();
	}
}

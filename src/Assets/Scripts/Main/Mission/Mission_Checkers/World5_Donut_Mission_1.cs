/*
 * Points the shared donut-mission checker at world 5's first donut key, set before base.Start
 * runs.
 */
using UnityEngine;

public class World5_Donut_Mission_1 : DonutMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants.WORLD_5_MISSION_DONUT_1;
		
		base.Start ();
	}
}

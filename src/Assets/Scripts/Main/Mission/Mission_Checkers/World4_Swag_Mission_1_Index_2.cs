/*
 * Binds the shared swag checker to world 4's hidden-swag mission and its index-2 key, all three
 * keys set before base.Start runs.
 */
using UnityEngine;

public class World4_Swag_Mission_1_Index_2 : SwagMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_4_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_4_MISSION_FIND_HIDDEN_SWAG;
		SWAG_INDEX_CONSTANT = PlayerPrefsConstants .WORLD_4_MISSION_FIND_HIDDEN_SWAG_INDEX_2;
		
		base .Start ();
	}
}

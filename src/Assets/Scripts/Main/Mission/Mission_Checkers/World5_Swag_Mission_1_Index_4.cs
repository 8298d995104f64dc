/*
 * Binds the shared swag checker to world 5's hidden-swag mission and its index-4 key, all three
 * keys set before base.Start runs.
 */
using UnityEngine;

public class World5_Swag_Mission_1_Index_4 : SwagMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_5_MISSION_FIND_HIDDEN_SWAG;
		SWAG_INDEX_CONSTANT = PlayerPrefsConstants .WORLD_5_MISSION_FIND_HIDDEN_SWAG_INDEX_4;
		
		base .Start ();
	}
}

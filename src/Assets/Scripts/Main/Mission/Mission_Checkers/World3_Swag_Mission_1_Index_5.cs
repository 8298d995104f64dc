/*
 * Binds the shared swag checker to world 3's hidden-swag mission and its index-5 key, all three
 * keys set before base.Start runs.
 */
using UnityEngine;

public class World3_Swag_Mission_1_Index_5 : SwagMissionChecker {
	
	// Use this for initialization
	override public void Start () {
		
		WORLD_CONSTANT = PlayerPrefsConstants.WORLD_3_CONST;
		MISSION_CONSTANT = PlayerPrefsConstants .WORLD_3_MISSION_FIND_HIDDEN_SWAG;
		SWAG_INDEX_CONSTANT = PlayerPrefsConstants .WORLD_3_MISSION_FIND_HIDDEN_SWAG_INDEX_5;
		
		base .Start ();
	}
}

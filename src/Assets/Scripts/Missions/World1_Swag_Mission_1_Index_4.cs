/*
 * Makes swag pickup 4 of the world 1 hidden-swag mission. All three keys are set first, because
 * base.Start reads the INDEX_4 key.
 */
using UnityEngine;

public class World1_Swag_Mission_1_Index_4 : SwagMissionChecker
{

    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_1_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG;
        SWAG_INDEX_CONSTANT = PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG_INDEX_4;
        base.Start();
    }

}

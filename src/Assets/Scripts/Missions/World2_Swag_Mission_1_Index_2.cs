/*
 * Makes swag pickup 2 of the world 2 hidden-swag mission. All three keys are set first, because
 * base.Start reads INDEX_2.
 */
using UnityEngine;

public class World2_Swag_Mission_1_Index_2 : SwagMissionChecker
{
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_FIND_HIDDEN_SWAG;
        SWAG_INDEX_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_FIND_HIDDEN_SWAG_INDEX_2;
        base.Start();

    }
}

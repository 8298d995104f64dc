/*
 * Binds a jump checker to world 2 and WORLD_2_MISSION_JUMP_BETWEEN_CONTAINERS, setting both keys
 * before base.Start.
 */
using UnityEngine;

public class World2_Jump_Mission_1 : JumpMissionChecker
{

    // Use this for initialization
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_JUMP_BETWEEN_CONTAINERS;
       base.Start();
    }
}

/*
 * Binds a jump checker to world 1 and WORLD_1_MISSION_JUMP_1, assigning both keys before calling
 * base.Start.
 */
using UnityEngine;

public class World1_Jump_Mission_1 : JumpMissionChecker
{

    // Use this for initialization
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_1_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_1_MISSION_JUMP_1;
       base.Start();
    }
}

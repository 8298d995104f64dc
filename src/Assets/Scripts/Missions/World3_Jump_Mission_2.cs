/*
 * Binds a jump checker to world 3 and WORLD_3_MISSION_JUMP_2, setting both keys before calling
 * base.Start.
 */
using UnityEngine;

public class World3_Jump_Mission_2 : JumpMissionChecker
{

    // Use this for initialization
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_3_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_3_MISSION_JUMP_2;
        base.Start();
    }
}

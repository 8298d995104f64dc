/*
 * Sets world 2 and WORLD_2_MISSION_SPIN_3 before base.Start checks the saved unlock state.
 */
using UnityEngine;

public class World2_Spin_Mission_3 : SpinMissionChecker
{
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_SPIN_3;
       base.Start();
    }
}

/*
 * Binds a drift checker to world 2 and WORLD_2_MISSION_DRIFT_1, setting both keys before
 * base.Start.
 */
using UnityEngine;

public class World2_Drift_Mission_1 : DriftMissionChecker
{

    // Use this for initialization
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_1;
       base.Start();
    }
}

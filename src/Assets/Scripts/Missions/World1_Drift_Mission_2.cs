/*
 * Binds a drift checker to world 1 and WORLD_1_MISSION_DRIFT_UNDER_CRANE, setting both before
 * base.Start.
 */
using UnityEngine;

public class World1_Drift_Mission_2 : DriftMissionChecker
{

    
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_1_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_CRANE;
       base.Start();
    }

}

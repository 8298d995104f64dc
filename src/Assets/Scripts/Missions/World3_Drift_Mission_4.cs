/*
 * Assigns world 3 and WORLD_3_MISSION_DRIFT_4 to a drift checker before the inherited Start runs.
 */
using UnityEngine;

public class World3_Drift_Mission_4 : DriftMissionChecker
{

    
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_3_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_3_MISSION_DRIFT_4;
        base.Start();
    }
}

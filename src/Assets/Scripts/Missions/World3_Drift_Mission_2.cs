/*
 * Assigns world 3 and WORLD_3_MISSION_DRIFT_2 to a drift checker before the inherited Start runs.
 */
using UnityEngine;

public class World3_Drift_Mission_2 : DriftMissionChecker
{

    
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_3_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_3_MISSION_DRIFT_2;
        base.Start();
    }

}

/*
 * Binds a drift checker to world 3 and WORLD_3_MISSION_DRIFT_1, setting both keys before
 * base.Start.
 */
using UnityEngine;

public class World3_Drift_Mission_1 : DriftMissionChecker
{

    // Use this for initialization
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_3_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_3_MISSION_DRIFT_1;
        base.Start();
    }
}

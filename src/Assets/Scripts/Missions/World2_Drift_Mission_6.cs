/*
 * Assigns world 2 and WORLD_2_MISSION_DRIFT_6 to a drift checker, then calls base.Start.
 */
using UnityEngine;

public class World2_Drift_Mission_6 : DriftMissionChecker
{
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_DRIFT_6;
        base.Start();
    }
}

/*
 * Binds a drift checker to world 1 and WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS_JUMP, assigning
 * both keys before the inherited Start runs.
 */
using UnityEngine;

public class World1_Drift_Mission_5 : DriftMissionChecker
{

    // Use this for initialization
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_1_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS_JUMP;
       base.Start();
    }
}

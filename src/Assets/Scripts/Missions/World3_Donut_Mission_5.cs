/*
 * Assigns world 3 and WORLD_3_MISSION_DONUT_5 to a donut checker before the inherited Start runs.
 */
using UnityEngine;

public class World3_Donut_Mission_5 : DonutMissionChecker
{
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_3_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_3_MISSION_DONUT_5;
        base.Start();
    }

    
}

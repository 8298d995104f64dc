/*
 * Assigns world 3 and WORLD_3_MISSION_DONUT_6 to a donut checker, then calls base.Start.
 */
using UnityEngine;

public class World3_Donut_Mission_6 : DonutMissionChecker
{
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_3_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_3_MISSION_DONUT_6;
        base.Start();
    }
}

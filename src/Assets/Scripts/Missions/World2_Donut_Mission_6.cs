/*
 * Assigns world 2 and WORLD_2_MISSION_DONUT_6 to a donut checker, then calls base.Start.
 */
using UnityEngine;

public class World2_Donut_Mission_6 : DonutMissionChecker
{
    public override void Start()
    {
        WORLD_CONSTANT = Constants.WORLD_2_CONSTANT;
        MISSION_CONSTANT = PlayerPrefsConstants.WORLD_2_MISSION_DONUT_6;
        base.Start();
    }
}

/*
 * Points manager for drift mode: it sets NEXT_MULTIPLIER_THRESHOLD to 2000 and reports the
 * direction as correct only while the DirectionChecker on the scene object named Waypoints is in
 * its CORRECT_DIRECTION state.
 */
using UnityEngine;


public class DriftPointsManager : PointsManager
{
    private DirectionChecker directionChecker;

    public DriftPointsManager()
    {
        directionChecker = GameObject.Find("Waypoints").GetComponent<DirectionChecker>();
        NEXT_MULTIPLIER_THRESHOLD = 2000;
    }

    public override bool CheckCorrectDirection()
    {
        return directionChecker.isPlayerTravellingInCorrectDirection();
    }



}

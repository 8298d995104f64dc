/*
 * Points manager for Gymkhana mode: it sets NEXT_MULTIPLIER_THRESHOLD to 3000, logs before the
 * base game-over handling, and always reports the correct direction.
 */
using UnityEngine;

public class GymkhanaPointsManager : PointsManager
{
    public GymkhanaPointsManager()
    {
        NEXT_MULTIPLIER_THRESHOLD = 3000;
    }

    public override void onGameOver()
    {
        Debug.Log("STATS SET");
        base.onGameOver();
    }
    
    public override bool CheckCorrectDirection()
    {
        return true;
    }

}

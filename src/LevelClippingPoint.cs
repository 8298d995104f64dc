/*
 * Credits a finished clipping point to the level score and the challenge tracker when a level
 * manager exists.
 */
using UnityEngine;

public class LevelClippingPoint : ClippingPoint
{	
	public override void OnClippingPointCompleted(int bestBonus)
	{
		if(GameEntryPoint.levelManager != null) {
			GameEntryPoint.levelManager.pointsManager.AddPoints(bestBonus);
			// The challenge tracker gets the multiplied value, e.g. a bonus of 200 at multiplier 3
			// reports 600.
			int multiplier = GameEntryPoint.levelManager.pointsManager.GetMultiplier();

			// Notify event challenge manager
			EventChallengeManager.Instance().NotifyClippingPoint(bestBonus * multiplier);
		}
	}

	public override bool IsPlayerTravellingInCorrectDirection()
	{
		return DirectionChecker.state == DirectionChecker.STATE.CORRECT_DIRECTION;
	}
}

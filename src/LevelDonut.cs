/*
 * Credits a finished donut to the level score and the challenge tracker, only while a level
 * manager exists.
 */
using UnityEngine;

public class LevelDonut : Donut
{	
	
	public override void OnDonutCompleted()
	{
		if(GameEntryPoint.levelManager != null) {
			GameEntryPoint.levelManager.pointsManager.AddPoints(POINTS);
			scoreDisplay.text = "" + POINTS * GameEntryPoint.levelManager.pointsManager.GetMultiplier();
			// Replay playback skips the stat, so replayed donuts are not counted again.
			if(ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback) {
				print ("Increment Donut Stat");
				Platform.Get().IncrementStat(GameStatNames.DonutCount, 1);
			}

			// Notify event challenge manager
			EventChallengeManager.Instance().NotifyDonut();
		}
	}
}

/*
 * Credits a completed spin zone to the level score and the challenge tracker, only while a level
 * manager exists.
 */
using UnityEngine;

public class LevelSpinZone : SpinZone
{	
	
	public override void OnSpinZoneCompleted()
	{		
		if(GameEntryPoint.levelManager != null) {
			GameEntryPoint.levelManager.pointsManager.AddPoints(POINTS);
			// SpinZone sets POINTS to 3000, so at multiplier 2 the display shows "6000".
			scoreDisplay.text = "" + POINTS * GameEntryPoint.levelManager.pointsManager.GetMultiplier();
			if(ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback) {
				print ("Increment SpinZone Stat");
				Platform.Get().IncrementStat(GameStatNames.SpinZoneCount, 1);
			}

			// Notify event challenge manager
			EventChallengeManager.Instance().NotifySpinZone();
		}
	}
}

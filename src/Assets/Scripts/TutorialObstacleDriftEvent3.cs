/*
 * Configures the third drift tutorial obstacle and unlocks world 1 once its completion animation
 * plays.
 */
using UnityEngine;

public class TutorialObstacleDriftEvent3 : TutorialObstacle 
{
	/// <summary>
	/// The fields are set before base.Start because base.Start reads them.
	/// </summary>
	public override void Start() {
		saveConstant = PlayerPrefsConstants.NEW_TUTORIAL_DRIFT_EVENT_3_ANIMATION_PLAYED;
		leaderboard = Leaderboard.Drift_Tutorial_3;
		base.Start();
	}

	protected override void UnlockThingsHere() {
		// Unlock Mountain map progression
		SaveGame.SetInt(PlayerPrefsConstants.WORLD_1_IS_UNLOCKED, WorldUnlocker.UNLOCKED);
	}
}

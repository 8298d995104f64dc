using UnityEngine;

public class TutorialObstacleDriftEvent1 : TutorialObstacle 
{
	public override void Start() {
		// Must be set before base.Start, which reads it immediately.
		saveConstant = PlayerPrefsConstants.NEW_TUTORIAL_DRIFT_EVENT_1_ANIMATION_PLAYED;
		leaderboard = Leaderboard.Drift_Tutorial_1;
		base.Start();
	}

	// Unlock things after this animation plays here if needed
}

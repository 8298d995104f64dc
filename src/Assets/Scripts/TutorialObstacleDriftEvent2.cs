using UnityEngine;

public class TutorialObstacleDriftEvent2 : TutorialObstacle 
{
	public override void Start() {
		// Assigned before base.Start, which reads both fields at once.
		saveConstant = PlayerPrefsConstants.NEW_TUTORIAL_DRIFT_EVENT_2_ANIMATION_PLAYED;
		leaderboard = Leaderboard.Drift_Tutorial_2;
		base.Start();
	}
	
	// Unlock things after this animation plays here if needed
}

using UnityEngine;
	
public class TutorialObstacleDriftkhanaEvent2 : TutorialObstacle 
{
	public override void Start() {
		// Must be set before base.Start, which reads it immediately.
		saveConstant = PlayerPrefsConstants.NEW_TUTORIAL_DRIFTKHANA_EVENT_2_ANIMATION_PLAYED;
		leaderboard = Leaderboard.Driftkhana_Tutorial_2;
		base.Start();
	}
	
	// Unlock things after this animation plays here if needed
}

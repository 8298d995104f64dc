using UnityEngine;
	
public class TutorialObstacleDriftkhanaEvent1 : TutorialObstacle 
{
	public override void Start() {
		// Assigned before base.Start, which reads both fields at once.
		saveConstant = PlayerPrefsConstants.NEW_TUTORIAL_DRIFTKHANA_EVENT_1_ANIMATION_PLAYED;
		leaderboard = Leaderboard.Driftkhana_Tutorial_1;
		base.Start();
	}
	
	// Unlock things after this animation plays here if needed
}

/*
 * Awards speed-tiered points when the car enters the trigger, adding them to the score and the
 * bonus display with a bell.
 */
using UnityEngine;

public class SpeedTrap : MonoBehaviour {
	int recordedSpeed;

	// Use this for initialization
	void Start () {
		recordedSpeed = 0;
	}
	
	// Update is called once per frame
	void Update () {

	}



	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Car"))
		{
			// Only the world x velocity counts, truncated: 22.7 becomes 22, which
			// GetPointsForSpeed maps to 25 (below 5 gives 5, below 15 gives 15, below 30 gives 25,
			// else 50).
			recordedSpeed = (int)Mathf.Abs(GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity.x);
			GameEntryPoint.levelManager.pointsManager.AddPoints(GetPointsForSpeed(recordedSpeed));
			BonusDisplay.AddBonus(GetPointsForSpeed(recordedSpeed), 0f);
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_HIGH);

		}
	}



	int GetPointsForSpeed(int recordedSpeed) {
		if (recordedSpeed < 5)
			return 5;
		else if (recordedSpeed < 15)
			return 15;
		else if (recordedSpeed < 30)
			return 25;
		else
			return 50;

	}

}

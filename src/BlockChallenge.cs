/*
 * Gives one point the first time a car-tagged collider enters this trigger, then plays a boom and
 * a rumble.
 */
using UnityEngine;

public class BlockChallenge : MonoBehaviour
{
	private bool isActive;
	private const int POINTS = 1;

	private void Start ()
	{
		isActive = true;
	}

	private void OnTriggerEnter (Collider other)
	{

		if (other.CompareTag ("Car") && isActive) {
			BonusDisplay.AddBonus(POINTS, 0f);
			GameEntryPoint.levelManager.pointsManager.AddPoints (POINTS);
			// Clearing isActive and disabling the collider together make the block single-use, and
			// nothing here turns it back on.
			isActive = false;
			GetComponent<Collider>().enabled = false;

			AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BOOM);
			if (other.attachedRigidbody.velocity.magnitude < 15.0f) {
				VibrationSingleton.instance.VibrateRightMotor (0.3f, 0.5f);
			} else {
				VibrationSingleton.instance.VibrateRightMotor (0.6f, 0.2f);
			}
		}
	}
}

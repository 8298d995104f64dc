/*
 * Awards points and plays a bell when a car-tagged body hits this object fast enough, then ignores
 * further hits until a cooldown runs out. OnCollisionEnter sets justHit. Update counts time only
 * while justHit is set, and clears it once more than two seconds have passed.
 */
using UnityEngine;

public class BellChallenge : MonoBehaviour
{
	private float timeSinceLastHit;
	private const float TIME_BETWEEN_HITS = 2.0f;
	private bool justHit;
	private const int POINTS = 10;

	public int songIndex = 1;

	private void Start ()
	{
		timeSinceLastHit = 0.0f;
		justHit = false;
	}

	private void Update ()
	{
		if (justHit) {
			timeSinceLastHit += Time.deltaTime;
			if (timeSinceLastHit > TIME_BETWEEN_HITS) {
				justHit = false;
				timeSinceLastHit = 0.0f;
			}
		}
	}

	private void OnCollisionEnter (Collision collision)
	{
		if (collision.collider.CompareTag ("Car")) {
			// Relative speed above 1 filters out gentle contacts, and justHit blocks repeat
			// scoring during the cooldown.
			if (collision.relativeVelocity.magnitude > 1.0f && !justHit) {
				PlaySound ();
				justHit = true;

				BonusDisplay.AddBonus (POINTS, 0f);
				GameEntryPoint.levelManager.pointsManager.AddPoints (POINTS);

				// Cars slower than 15 get a longer, weaker rumble, and faster ones a shorter,
				// stronger one.
				if (collision.collider.attachedRigidbody.velocity.magnitude < 15.0f) {
					VibrationSingleton.instance.VibrateRightMotor (0.3f, 0.5f);
				} else {
					VibrationSingleton.instance.VibrateRightMotor (0.6f, 0.2f);
				}
			}
		}
	}

	private void PlaySound ()
	{
		// songIndex picks the bell pitch. Values other than 1, 2 or 3 play nothing, but the points
		// above are still awarded.
		if (songIndex == 1) {
			AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BELL_LOW);
		} else if (songIndex == 2) {
			AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BELL_MED);
		} else if (songIndex == 3) {
			AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BELL_HIGH);
		}
	}
}

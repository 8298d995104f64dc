/*
 * Tracks how far a car turns while sliding sideways inside this trigger, and shows the running
 * angle as text and through an AngleVisualizer. It awards 100 points with a boom once the angle
 * reaches 360°. Entering the trigger sets ACTIVE, and while ACTIVE, OnTriggerStay passes each
 * physics step to UpdateActive. Leaving the trigger sets FADING, where Update waits five seconds
 * and then drains the angle by 5° every half second until it reaches zero and IDLE. A hard enough
 * collision zeroes the angle.
 */
using System.Collections;
using UnityEngine;

public class DonutChallenge : MonoBehaviour
{
	private const float ONE_SPIN = 360.0f;
	private const int POINTS = 100;
	/// <summary>
	/// The car's forward vector at the last counted sample; ComputeRotation measures each new turn
	/// against it.
	/// </summary>
	private Vector3 lastFwd;
	private float curAngleY;
	public TextMesh textDisplay;
	public GameObject TargetGameObject;
	public GameObject CurrentAngleGameObject;

	public CURRENT_STATE currentState;

	public float fadeWaitTime;
	public float fadingDeltaTime;
	private AngleVisualizer angleVisualizer;
	public float timeSinceLastProgressSound;

	public enum CURRENT_STATE
	{
		IDLE,
		ACTIVE,
		FADING,
		COMPLETE
	};

	private void Start ()
	{
		SetState (CURRENT_STATE.IDLE);

		fadingDeltaTime = 0;
		fadeWaitTime = 0;

		angleVisualizer = new AngleVisualizer (TargetGameObject, CurrentAngleGameObject, ONE_SPIN);
		timeSinceLastProgressSound = 0f;
	}

	private void Update ()
	{
		switch (currentState) {
		case CURRENT_STATE.IDLE:
			UpdateIdle ();
			break;
		case CURRENT_STATE.ACTIVE:
			break;
		case CURRENT_STATE.FADING:
			UpdateFading ();
			break;
		case CURRENT_STATE.COMPLETE:
			UpdateComplete ();
			break;
		default:
			break;
		}
	}

	public void SetState (CURRENT_STATE newState)
	{
		currentState = newState;
	}

	public void UpdateIdle ()
	{

	}

	public void UpdateActive (Collider other)
	{
		// Converting to the player's local frame makes x the sideways speed whatever the heading.
		Vector3 v = GameEntryPoint.levelManager.playerManager.PlayerObject.transform.InverseTransformDirection (GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Rigidbody> ().velocity);

		float driftX = Mathf.Abs (v.x);

		// Only sideways speed above 16 counts. Otherwise lastFwd is resampled, so turning without
		// drifting never adds to the angle.
		if (driftX > 16) {
			//DRIFT OK, BONUS ACTIVE;
			float newAngle = ComputeRotation (other);

			curAngleY += newAngle;
			UpdateProgressAudio (newAngle);

			// On completion the angle goes to zero and the state to COMPLETE. The next Update or
			// OnTriggerStay then switches to IDLE, so the car has to re-enter the trigger to start
			// another spin.
			if (hasCompletedOneSpin (curAngleY)) {
				curAngleY = 0;
				SetState (CURRENT_STATE.COMPLETE);

				if (curAngleY < 0) {
					Debug.Log ("error: curAngleY < 0.0f");
				}
			}
		} else {
			lastFwd = other.transform.forward;
		}

		angleVisualizer.Update (curAngleY);


		textDisplay.text = "" + (int)curAngleY + "°";
	}

	public void UpdateFading ()
	{
		// Example: leaving at 90° changes nothing for five seconds, then 18 steps of 5°, about
		// half a second apart, bring the angle to zero.
		if (fadeWaitTime > 5.0f) {
			fadingDeltaTime += Time.deltaTime;
			if (fadingDeltaTime > 0.5f) {
				curAngleY -= 5f;
				if (curAngleY <= 0) {
					curAngleY = 0f;
					SetState (CURRENT_STATE.IDLE);
					Debug.Log ("idle");
				}
				fadingDeltaTime = 0;
				angleVisualizer.Update (curAngleY);
				textDisplay.text = "" + (int)curAngleY + "°";
			}
		} else {
			fadeWaitTime += Time.deltaTime;
		}
	}


	public void UpdateComplete ()
	{
		StartCoroutine (Wait (3.0f));
		SetState (CURRENT_STATE.IDLE);
	}

	IEnumerator Wait (float duration)
	{
		yield return new WaitForSeconds (duration);
	}

	public void UpdateProgressAudio (float newAngle)
	{
		timeSinceLastProgressSound += Time.deltaTime;
		if (newAngle > 0.0f && timeSinceLastProgressSound > 0.1f) {
			timeSinceLastProgressSound = 0;
		}
	}

	private void OnCollisionEnter (Collision collision)
	{
		// Impacts with relative speed above 7 clear the progress but leave the state as it is.
		if (collision.relativeVelocity.magnitude > 7.0f) {
			Reset ();
			Debug.Log ("Donut Collision " + collision.relativeVelocity.magnitude);
		}
	}

	private void Reset ()
	{
		curAngleY = 0.0f;
		timeSinceLastProgressSound = 0.0f;
	}

	//USE THESE CALLS for detecting first hit , 
	public void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Car")) {
			// Resampling here means turning done before entry isn't counted. curAngleY is not
			// cleared, so progress left over from fading carries on.
			lastFwd = other.transform.forward;
			currentState = CURRENT_STATE.ACTIVE;
		}
	}

	void OnTriggerStay (Collider other)
	{
		switch (currentState) {
		case CURRENT_STATE.ACTIVE:
			if (other.CompareTag ("Car")) {
				UpdateActive (other);
			}
			break;
		case CURRENT_STATE.COMPLETE:
			UpdateComplete ();
			break;
		default:
			break;
		}
	}

	private void OnTriggerExit (Collider other)
	{
		if (other.CompareTag ("Car")) {
			SetState (CURRENT_STATE.FADING);
			fadeWaitTime = 0;
			timeSinceLastProgressSound = 0.0f;
		} else {
			Debug.Log ("Non-Car object OnTriggerExit");
		}
	}

	float ComputeRotation (Collider other)
	{
		Vector3 fwd = other.transform.forward;
		// Vector3.Angle is unsigned (0–180°), so turning either way adds progress: 10° left then
		// 10° right totals 20°. lastFwd moves only past 0.001°, so tiny turns build up against the
		// older sample.
		float angle = Vector3.Angle (fwd, lastFwd);

		if (angle > 0.001f) {
			angle = Mathf.Abs (angle);
			lastFwd = fwd;//update last
		}
		return angle;
	}

	bool hasCompletedOneSpin (float curAngleY)
	{
		if (curAngleY >= ONE_SPIN) {
			Debug.Log ("One spin completed");
			BonusDisplay.AddBonus(POINTS, 0f);
			GameEntryPoint.levelManager.pointsManager.AddPoints (POINTS);
			AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BOOM);
			return true;
		} else {
			return false;
		}
	}
}

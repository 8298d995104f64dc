/*
 * Measures how far the car turns while drifting inside this trigger and calls the subclass hook
 * once the total reaches a full turn. Entering sets ACTIVE, and each OnTriggerStay step feeds
 * UpdateActive. A full turn sets COMPLETE, and UpdateComplete then starts the text cooldown that
 * ends in IDLE. Leaving sets FADING, where the base Update slowly drains the progress, so
 * re-entering keeps whatever remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public abstract class SpinZone : GymkhanaObstacle
{	
	private const float ONE_SPIN = 360.0f;

	Vector3 lastFwd;
	float curAngleY;

	protected TextMesh scoreDisplay;

	public GameObject TargetGameObject;
	public GameObject CurrentAngleGameObject;

	private AngleVisualizer angleVisualizer;

	private Axles axles;


	// Use this for initialization
	public override void Start ()
	{		
		base.Start();
		POINTS = 3000;
		angleVisualizer = new AngleVisualizer(TargetGameObject, CurrentAngleGameObject, ONE_SPIN);

		SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
		fadingDeltaTime = 0.0f;
		fadeWaitTime = 0.0f;
		// The score text starts fully transparent; the cooldown's text fade-in reveals it because
		// it sits under the same parent.
		scoreDisplay = transform.parent.Find("ScoreDisplay").GetComponent<TextMesh>();
		scoreDisplay.GetComponent<Renderer>().material.color = new Color(scoreDisplay.GetComponent<Renderer>().material.color.r, scoreDisplay.GetComponent<Renderer>().material.color.g, scoreDisplay.GetComponent<Renderer>().material.color.b, 0.0f);


		// The player may not exist yet, so UpdateActive retries this lookup.
		if(GameEntryPoint.levelManager != null) {
			axles = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Axles>();
		}
	}

	// Update is called once per frame
	public override void Update ()
	{
		base.Update();

	}

	public override void UpdateIdle() {
	}

	public override void UpdateActive(Collider other) {
		if (axles == null && GameEntryPoint.levelManager != null)
		{
			axles = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Axles> ();
		}
		if (axles == null) {
			return;
		}

		bool didDrift = false;

		// A step counts only if some wheel slips faster than 2.
		foreach (Wheel wheel in axles.allWheels) {
			if (wheel.slipVelo > 2)
				didDrift = true;
		}

		if (didDrift) {
			float curAngle = ComputeRotation(other);

			// lastFwd moves only on drifting steps, so after a pause the angle is measured from
			// the last drifting heading.
			lastFwd = other.transform.forward;
			curAngleY += curAngle;

			UpdateProgressAudio(curAngle);

			if (hasCompletedOneSpin(curAngleY)) {
				curAngleY = 0.0f;
				SetState(GymkhanaObstacle.CURRENT_STATE.COMPLETE);
				if(curAngleY < 0.0f) {
					Debug.Log ("error: curAngleY < 0.0f");
				}
			}
		}

		// Animate target and current angle
		angleVisualizer.Update(curAngleY);

	}

	public override void UpdateFading() {
		// Example: leaving with 100 degrees waits 5 s, then removes 5 degrees about every 0.5 s,
		// emptying in about 10 s.
		if(fadeWaitTime > 5.0f) {
			fadingDeltaTime += Time.deltaTime;
			if(fadingDeltaTime > 0.5f) {
				curAngleY -= 5.0f;
				if (curAngleY <= 0.0f) {
					curAngleY = 0.0f;
					SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
					Debug.Log ("idle");
				}
				fadingDeltaTime = 0.0f;
				angleVisualizer.Update(curAngleY);
			}
		}else {
			fadeWaitTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// StartCoroutine runs up to the first yield at once, so the state is COOLDOWN before this
	/// returns, and neither Update nor OnTriggerStay repeats it.
	/// </summary>
	public override void UpdateComplete() {
		SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
		Debug.Log("updating complete");
		StartCoroutine(CooldownWithText());
	}

	public override void UpdateProgressAudio(float newAngle) {
		timeSinceLastProgressSound += Time.deltaTime;
		// The timer grows only on calls made during drifting, so the sound plays at most about
		// once per 0.1 s of turning.
		if(newAngle > 0.0f && timeSinceLastProgressSound > 0.1f) {
			timeSinceLastProgressSound = 0.0f;
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BONUS_DRIFT);
		}
	}

	private IEnumerator Wait(float duration)
	{
		yield return new WaitForSeconds(duration);

	}

	
	private void OnTriggerEnter(Collider other) {
		if (currentState != GymkhanaObstacle.CURRENT_STATE.COOLDOWN && other.CompareTag("Car") && other.name != "ColliderWall") {
			currentState = GymkhanaObstacle.CURRENT_STATE.ACTIVE;
		}
	}

	void OnTriggerStay(Collider other) {

		if (other.CompareTag("Car") && other.name != "ColliderWall") {
			switch (currentState) {
				case GymkhanaObstacle.CURRENT_STATE.ACTIVE:
				if (other.CompareTag("Car") && other.name != "ColliderWall") {
					UpdateActive(other);
				}
				break;
				
				case GymkhanaObstacle.CURRENT_STATE.COMPLETE:
				UpdateComplete();
				
				break;
				
				default:
				break;
			}
		}
		
	}

	void OnTriggerExit(Collider other) {
		// Exits during COOLDOWN are ignored, so the running cooldown coroutine keeps control of
		// the state.
		if (other.CompareTag("Car") && other.name != "ColliderWall" && currentState != GymkhanaObstacle.CURRENT_STATE.COOLDOWN) {
			SetState(GymkhanaObstacle.CURRENT_STATE.FADING);
			fadeWaitTime = 0.0f;
			timeSinceLastProgressSound = 0.0f;
		}
	}

	private float ComputeRotation(Collider other) {

		Vector3 fwd = other.transform.forward;
		// The angle is clamped to at most 2 degrees per step, so a full 360 needs at least 180
		// drifting steps.
		float angle = Mathf.Abs (Vector3.Angle (fwd, lastFwd));

		// Clamp to avoid issues when the car turns too far
		angle = Mathf.Clamp (angle, 0, 2);

		return angle;
	}

	/// <summary>
	/// Besides testing the total, this calls OnSpinZoneCompleted and plays the low bell when the
	/// total reaches 360.
	/// </summary>
	private bool hasCompletedOneSpin(float curAngleY) {
		if (curAngleY >= ONE_SPIN) {
			OnSpinZoneCompleted();
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_LOW);
			return true;
		}

		return false;
	}

	public abstract void OnSpinZoneCompleted();
	
}

/*
 * Counts how far the player's car has turned while inside this trigger, slipping and moving fast.
 * When the count reaches a full 360 degrees, the subclass's OnDonutCompleted runs, a bell plays
 * and the obstacle switches to COMPLETE. Leaving the trigger switches to FADING, where the angle
 * drains back to zero and the state returns to IDLE. A hard car collision resets the angle.
 * AngleVisualizer mirrors the angle on a marker.
 */
using UnityEngine;

public abstract class Donut : GymkhanaObstacle
{
	private const float ONE_SPIN = 360.0f;
	private Vector3 lastFwd;
	private float curAngleY;
	protected TextMesh scoreDisplay;
	public GameObject TargetGameObject;
	public GameObject CurrentAngleGameObject;
    private AngleVisualizer angleVisualizer;
    private Axles axles;

	public abstract void OnDonutCompleted();
    
    public override void Start ()
	{
		base.Start();
		// POINTS is a base-class field; this sets it to 5000 after base.Start.
		POINTS = 5000;
        angleVisualizer = new AngleVisualizer(TargetGameObject, CurrentAngleGameObject, ONE_SPIN);
		timeSinceLastProgressSound = 0;
		scoreDisplay = this.transform.parent.Find("ScoreDisplay").GetComponent<TextMesh>();
		// Sets the score text's alpha to 0 while keeping its colour, so it starts invisible.
		scoreDisplay.GetComponent<Renderer>().material.color = 
			new Color(scoreDisplay.GetComponent<Renderer>().material.color.r, 
			          scoreDisplay.GetComponent<Renderer>().material.color.g,
			          scoreDisplay.GetComponent<Renderer>().material.color.b, 0.0f);
	}

	public override void Update ()
	{
		base.Update();
	}

	public override void UpdateIdle()
	{
	}

	public override void UpdateActive(Collider other)
    {
        Vector3 localVelocity = Vector3.zero;
        if (GameEntryPoint.levelManager != null)
        {
            Vector3 worldVelocity = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity;
            localVelocity = GameEntryPoint.levelManager.playerManager.PlayerObject.transform.InverseTransformDirection(worldVelocity);
        }

        float localVelocityX = Mathf.Abs(localVelocity.x);
        float localVelocityZ = localVelocity.z;

        // The car's Axles component is cached on first use. Without one the step returns before
        // counting.
        if (axles == null && GameEntryPoint.levelManager != null)
        {
            axles = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Axles>();
        }
        if (axles == null)
        {
            return;
        }

        bool slipping = false;
        // One wheel with slip velocity above 3 is enough to count as slipping.
        foreach (Wheel wheel in axles.allWheels)
        {
            if (wheel.slipVelo > 3.0f)
            {
                slipping = true;
            }
        }

        // Uses the sum of magnitudes rather than true speed. Example: 8 sideways plus 5 forward
        // gives 13, which passes the 12 limit.
        float totalLocalVelocity = Mathf.Abs(localVelocityX) + Mathf.Abs(localVelocityZ);

        if (slipping && totalLocalVelocity > 12.0f)
        {
            // Each step adds at most 2 degrees, so a full spin needs at least 180 qualifying
            // physics steps.
            float newAngle = ComputeRotation (other);

            // Stored after ComputeRotation so the next step measures from this step's heading.
            this.lastFwd = other.transform.forward;

            this.curAngleY += newAngle;

            // hasCompletedOneSpin also fires OnDonutCompleted and the bell as a side effect when
            // it returns true.
            if (hasCompletedOneSpin(curAngleY))
            {
                this.curAngleY = 0.0f;

                SetState(GymkhanaObstacle.CURRENT_STATE.COMPLETE);

                if (this.curAngleY < 0.0f)
                {
                    Debug.Log("error: curAngleY < 0.0f");
                }
            }
        }
        angleVisualizer.Update(curAngleY);

	}

	public override void UpdateFading()
	{
		// Draining waits 5 seconds after exit, then removes 5 degrees every 0.5 seconds. An angle
		// of 180 reaches 0 about 18 seconds after that.
		if (this.fadeWaitTime > 5.0f)
		{
			fadingDeltaTime += Time.deltaTime;

			if (fadingDeltaTime > 0.5f)
			{
				this.curAngleY -= 5.0f;

				if (this.curAngleY <= 0.0f)
				{
					this.curAngleY = 0.0f;

					SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
					Debug.Log("idle");
				}
				fadingDeltaTime = 0.0f;
                angleVisualizer.Update(curAngleY);
            }
		}
		else
		{
			this.fadeWaitTime += Time.deltaTime;
		}
	}

	public override void UpdateComplete()
	{
		// OnTriggerStay calls this on every step while the state is COMPLETE.
		StartCoroutine(CooldownWithText());
	}

	public override void UpdateProgressAudio(float newAngle)
	{
		timeSinceLastProgressSound += Time.deltaTime;

		// Plays the meter sound at most once per 0.1 seconds, and only while the angle grew.
		if (newAngle > 0.0f && timeSinceLastProgressSound > 0.1f)
		{
			timeSinceLastProgressSound = 0.0f;
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.UI_POINTS_METER);
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		// A car impact faster than 7 clears the accumulated angle. The visualizer shows this on
		// its next update.
		if (collision.relativeVelocity.magnitude > 7 && collision.gameObject.CompareTag("Car"))
		    {
			Reset();
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BONUS_BASSBUMP);
		}		               
	}

	void Reset()
	{
		this.curAngleY = 0.0f;
		timeSinceLastProgressSound = 0.0f;
	}

	void OnTriggerEnter(Collider other)
	{
		if(this.currentState != GymkhanaObstacle.CURRENT_STATE.COOLDOWN
            && other.CompareTag("Car") && other.name != "ColliderWall")
		{
			// Assigns the state directly rather than through SetState.
			this.currentState = GymkhanaObstacle.CURRENT_STATE.ACTIVE;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Car") && other.name != "ColliderWall")
        {
			switch (this.currentState)
            {
			case GymkhanaObstacle.CURRENT_STATE.ACTIVE:
				if (other.CompareTag("Car") && other.name != "ColliderWall")
                {
					this.UpdateActive(other);
				}
				break;
			case GymkhanaObstacle.CURRENT_STATE.COMPLETE:
				this.UpdateComplete();
				break;
			default:
				break;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Car") && other.name != "ColliderWall" && 
		   currentState != GymkhanaObstacle.CURRENT_STATE.COOLDOWN)
		{
			// Exiting mid-spin starts fading; fadeWaitTime is zeroed here to restart the 5-second
			// wait.
			SetState(GymkhanaObstacle.CURRENT_STATE.FADING);
			this.fadeWaitTime = 0.0f;
			this.timeSinceLastProgressSound = 0.0f;
		}
	}

	float ComputeRotation(Collider other)
	{
			Vector3 curFwd = other.transform.forward;
			float newAngle = Mathf.Abs(Vector3.Angle (curFwd, this.lastFwd));
			// Vector3.Angle is already non-negative; the clamp caps one step at 2 degrees,
			// limiting how much one frame's jump can add.
			newAngle = Mathf.Clamp(newAngle, 0.0f, 2.0f);
			return newAngle;
	}

	bool hasCompletedOneSpin(float curAngleY)
	{
		if (curAngleY >= ONE_SPIN)
		{
			OnDonutCompleted();
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_LOW);
			return true;
		}

		return false;
	}
}

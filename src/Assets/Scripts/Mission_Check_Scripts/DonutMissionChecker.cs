/*
 * Trigger-zone mission that completes when the car turns a full 360 degrees while sliding inside
 * it. Entering the zone while the mission is still locked sets the state to ACTIVE. OnTriggerStay
 * then adds the car's heading change to curAngleY, at most 2 degrees per call, while a wheel slips
 * and speed is high enough. Reaching 360 unlocks the mission through its world's mission manager
 * and leaves the state COMPLETE. Leaving the zone switches to FADING, where Update drains progress
 * back to zero, and a hard hit by a Car-tagged object clears progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DonutMissionChecker : MissionChecker
{
    private CURRENT_STATE currentState;
    private float fadeWaitTime = 0.0f;
    private float fadingDeltaTime = 0.0f;
    private float timeSinceLastProgressSound = 0.0f;
    private const float ONE_SPIN = 360.0f;
    /// <summary>
    /// Car heading at the last counted step. It updates only on qualifying steps, so the first step
    /// after a gap compares against an older heading, which the 2 degree clamp limits.
    /// </summary>
    private Vector3 lastFwd;
    /// <summary>
    /// Accumulated turn in degrees toward ONE_SPIN, also shown as a truncated percentage.
    /// </summary>
    private float curAngleY = 0.0f;
    public TextMesh textDisplay;
    private Axles axles = null;

    public enum CURRENT_STATE
    {
        IDLE,
        ACTIVE,
        FADING,
        COMPLETE
    }

    /// <summary>
    /// Resets state and timers alongside the base setup.
    /// </summary>
    public override void Start()
    {
        SetState(CURRENT_STATE.IDLE);
        fadingDeltaTime = 0.0f;
        fadeWaitTime = 0.0f;
        base.Start();
        timeSinceLastProgressSound = 0.0f;
    }

    public void SetState(CURRENT_STATE newState)
    {
        currentState = newState;
    }

    void Update()
    {
        if (currentState == CURRENT_STATE.FADING)
        {
            UpdateFading();
        }
    }

    public void UpdateActive(Collider other) 
    {       
        // Player velocity rotated into the car's local frame: x is sideways slide and z is
        // forward, negative when reversing. It is read from the player object, not from the
        // collider that is passed in.
        Vector3 relativeVelocity = WorldManager.playerManager.PlayerObject.transform.InverseTransformDirection(WorldManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);
        float driftX = Mathf.Abs(relativeVelocity.x);
        float forwardVelocity = relativeVelocity.z;

        // The wheel list is fetched once from the player and cached.
        if ( axles == null && WorldManager.playerManager != null)
        {
            axles = WorldManager.playerManager.PlayerObject.GetComponent<Axles>();
        }
        
        bool carIsSlipping = false;
        // A single wheel with slipVelo above 3 is enough to count as slipping.
        foreach(Wheel wheel in axles.allWheels)
        {
            if(wheel.slipVelo > 3f)
            {
                carIsSlipping = true;
            }
        }

        // Adds the sideways and forward speed magnitudes; for example, sliding at 5 while
        // reversing at 8 gives 13, above the 12 needed.
        float totalDriftVelocity = Mathf.Abs(driftX) + Mathf.Abs(forwardVelocity);
        
        if(carIsSlipping && totalDriftVelocity > 12.0f)
        {
            // Because the angle is unsigned, turning either way adds progress, and at least 180
            // qualifying calls are needed for one spin.
            float newAngleDifference = ComputeRotation(other);
            lastFwd = other.transform.forward;
            curAngleY += newAngleDifference;
            UpdateProgressAudio(newAngleDifference);
            if (hasCompletedOneSpin(curAngleY))
            {
                // Zeroing and COMPLETE come after hasCompletedOneSpin and override the IDLE it
                // set, so later OnTriggerStay calls do nothing. Returning early skips the text
                // update and keeps the 100% display.
                curAngleY = 0.0f;
                SetState(CURRENT_STATE.COMPLETE);
                if (curAngleY < 0.0f) 
                {
                    Debug.Log("error: curAngleY < 0.0f");
                }
                return;
            }
        }
        
        // For example, 90 degrees shows 25%; the cast truncates, so 359 degrees shows 99%.
        textDisplay.text = string.Empty + (int)(100 * (curAngleY / ONE_SPIN)) + "%";
    }

    public void UpdateFading() 
    {
        // Waits more than 5 s after the exit, then removes 5 degrees each time more than 0.5 s has
        // passed. From 180 degrees that is 36 steps, about 18 s more, before IDLE; both timers use
        // scaled time.
        if(fadeWaitTime > 5.0f)
        {
            fadingDeltaTime += Time.deltaTime;
            if (fadingDeltaTime > 0.5f)
            {
                curAngleY -= 5.0f;  
                if (curAngleY <= 0.0f)
                {
                    curAngleY = 0.0f;
                    SetState(CURRENT_STATE.IDLE);
                    Debug.Log("idle");
                }
                fadingDeltaTime = 0.0f;
                textDisplay.text = string.Empty + (int)(100 * (curAngleY / ONE_SPIN)) + "%";
            }
        }
        else 
        {
			fadeWaitTime += Time.deltaTime;
        }
    }

    IEnumerator Wait(float duration)
    {
	    yield return new WaitForSeconds(duration);
    }

    public void UpdateProgressAudio(float newAngle) 
    {       
        // Counts time since the last reset and restarts only when this step added some angle after
        // more than 0.1 s.
        timeSinceLastProgressSound += Time.deltaTime;
        if(newAngle > 0.0f && timeSinceLastProgressSound > 0.1f)
        {
            timeSinceLastProgressSound = 0.0f;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // This will reset partially complete mission when crashing into (big things?)
        if (collision.gameObject.CompareTag("Car"))
        {
            // Only impacts faster than 7 clear progress. The state is left unchanged, so an ACTIVE
            // run simply continues from zero.
            if (collision.relativeVelocity.magnitude > 7.0f) 
            {
                Reset();
                Debug.Log("Donut Collision " + collision.relativeVelocity.magnitude);
            }
        }
    }

    private void Reset()
    {
        curAngleY = 0.0f;
        timeSinceLastProgressSound = 0.0f;
    }

    // Method to call upon collision of WorldManager.playerManager.PlayerObjectCar with track
    public override void OnTriggerEnter(Collider other)
    {
        // Only a still-locked mission activates. Entering during FADING switches back to ACTIVE
        // and keeps whatever progress has not drained yet.
        if (other.CompareTag ("Car") && other.name != "ColliderWall" && isThisMissionUnlocked() == false) 
        {
            currentState = CURRENT_STATE.ACTIVE;
        }
    }

    private void OnTriggerStay(Collider other) 
    {
		// OnTriggerStay runs once per physics step for each collider inside the zone, and only the
		// ACTIVE state advances progress.
		if (other.CompareTag ("Car") && other.name != "ColliderWall") 
        {
			switch (currentState)
            {
				case DonutMissionChecker.CURRENT_STATE.ACTIVE:
					UpdateActive(other);
					break;
                case DonutMissionChecker.CURRENT_STATE.COMPLETE:
                    // no action
                    break;
				default:
					break;
			}
		}
    }

    // Method to call upon exiting a trigger of world track
    void OnTriggerExit(Collider other) 
    {
        // There is no ColliderWall check here, so any Car-tagged collider leaving, even in
        // COMPLETE, starts FADING and restarts the 5 s wait.
        if (other.CompareTag ("Car"))
        {
            SetState(CURRENT_STATE.FADING);
			fadeWaitTime = 0.0f;
            timeSinceLastProgressSound = 0.0f;
        }
    }

    float ComputeRotation(Collider other) 
    {   
        Vector3 currentFwd = other.transform.forward;
        // Vector3.Angle returns an unsigned angle from 0 to 180 degrees; the clamp caps one step's
        // contribution at 2.
        float angleDif = Mathf.Abs(Vector3.Angle(currentFwd, lastFwd));
        angleDif = Mathf.Clamp(angleDif, 0.0f, 2.0f);
        return angleDif;
    }

	bool hasCompletedOneSpin(float curAngleY)
    {
        // Before returning true this unlocks the mission, shows 100%, starts the FadeOutText and
        // Wait coroutines and sets IDLE.
        if (curAngleY >= ONE_SPIN)
        {
            Debug.Log("One spin completed");
			UnlockingAction();
			textDisplay.text = "100%";
            StartCoroutine(FadeOutText());
			StartCoroutine(Wait(3.0f));
            SetState(CURRENT_STATE.IDLE);
            return true;
        }
        return false;

    }

	public override void UnlockingAction()
	{
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.MISSION_COMPLETE);

		// Routes the unlock to this checker's world mission manager; an unknown world plays the
		// sound and logs, but nothing is unlocked.
		switch (WORLD_CONSTANT)
		{
			case Constants.WORLD_1_CONSTANT:
				WorldManager.missionManager.world_1_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_2_CONSTANT:
				WorldManager.missionManager.world_2_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_3_CONSTANT:
				WorldManager.missionManager.world_3_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_4_CONSTANT:
				WorldManager.missionManager.world_4_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_5_CONSTANT:
				WorldManager.missionManager.world_5_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
				break;
			default:
				Debug.Log("unknown WORLD_CONSTANT");
				break;
		}

	}

    public override bool isThisMissionUnlocked()
    {
        // Unknown worlds report locked, so OnTriggerEnter can still activate the checker for them.
        switch (WORLD_CONSTANT)
		{
			case Constants.WORLD_1_CONSTANT:
				return WorldManager.missionManager.world_1_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_2_CONSTANT:
				return WorldManager.missionManager.world_2_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_3_CONSTANT:
				return WorldManager.missionManager.world_3_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_4_CONSTANT:
				return WorldManager.missionManager.world_4_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_5_CONSTANT:
				return WorldManager.missionManager.world_5_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
			default:
				Debug.Log("unknown WORLD_CONSTANT");
				return false;
		}
    }
}

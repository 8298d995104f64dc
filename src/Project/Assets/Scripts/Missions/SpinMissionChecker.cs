/*
 * Tracks how far a car turns while it stays inside this trigger and its wheels slide. At 360
 * degrees it unlocks the mission, shows 100% and fades the zone out. OnTriggerEnter sets ACTIVE.
 * OnTriggerStay handles Car-tagged colliders not named ColliderWall, calling UpdateActive while
 * ACTIVE and UpdateComplete while COMPLETE. When a car leaves, OnTriggerExit switches to FADING,
 * and Update then drains the progress back toward zero after a wait. textDisplay shows the
 * progress as a whole percent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpinMissionChecker : MissionChecker
{
    public enum CURRENT_STATE
    {
        IDLE,
        ACTIVE,
        FADING,
        COMPLETE
    }

    /// <summary>
    /// Starts as IDLE, the first enum value, so nothing accumulates until OnTriggerEnter sets
    /// ACTIVE.
    /// </summary>
    CURRENT_STATE currentState;
    float fadeWaitTime;
    float fadingDeltaTime;
    
    float timeSinceLastProgressSound;
    
    /// <summary>
    /// Degrees of accumulated heading change needed for completion.
    /// </summary>
    const float ONE_SPIN = 360;
    /// <summary>
    /// Heading from the previous sliding step; it is updated only while sliding.
    /// </summary>
    Vector3 lastFwd;
    /// <summary>
    /// Accumulated degrees of turning, between 0 and 360 in normal play.
    /// </summary>
    float curAngleY;

    /// <summary>
    /// Fetched lazily from the player object on the first UpdateActive, and only if
    /// WorldManager.playerManager exists.
    /// </summary>
    Axles axles;

    public TextMesh textDisplay;

    public override void Start()
    {
        base.Start();
    }

    public void UpdateIdle()
    {
        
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
        if (axles == null)
            if (WorldManager.playerManager != null)
                axles = WorldManager.playerManager.PlayerObject.GetComponent<Axles>();

        bool isSliding = false;

        // The car counts as sliding if any wheel's slipVelo is above 2.
        foreach (Wheel w in axles.allWheels)
        {
            if (w.slipVelo > 2)
            {
                isSliding = true;
            }
        }

        if (isSliding)
        {
            
            // The delta is taken against the heading saved on the last sliding step and capped at
            // 2 degrees, so pauses in sliding cannot add a large jump.
            float deltaAngleY = ComputeRotation(other);
            lastFwd = other.transform.forward;
            curAngleY += deltaAngleY;

            UpdateProgressAudio(deltaAngleY);
            

            // hasCompletedOneSpin has side effects: at 360 or more it unlocks the mission, sets
            // the text to 100% and starts FadeOutText.
            if(hasCompletedOneSpin(curAngleY))
            {
                
                // Reset after completion; the return below skips the percent update so "100%"
                // stays on screen.
                curAngleY = 0.0f;
                SetState(CURRENT_STATE.COMPLETE);
                if (curAngleY < 0)
                {
                    Debug.Log("error: curAngleY < 0.0f");
                }
                return;
            }
        }
        // Truncates to a whole percent, e.g. curAngleY 90 gives (int)(100 * 0.25) = 25%.
        textDisplay.text = "" + (int)(100 * (curAngleY / ONE_SPIN))+"%";
    }

    /// <summary>
    /// Called from Update while FADING: it waits 5 seconds, then every 0.5 s removes 5 degrees. For
    /// example, 180 degrees (50%) drains in 36 steps, about 18 s after the wait, and then the state
    /// returns to IDLE.
    /// </summary>
    public void UpdateFading()
    {
        if (fadeWaitTime > 5.0f)
        {
            fadingDeltaTime += Time.deltaTime;

            if (fadingDeltaTime > 0.5f)
            {
                curAngleY -= 5;

                // Clamping at zero keeps the displayed percent from going negative.
                if (curAngleY <= 0.0f)
                {
                    curAngleY = 0.0f;
                    SetState(CURRENT_STATE.IDLE);
                    Debug.Log("idle");

                }
                fadingDeltaTime = 0.0f;
                textDisplay.text = "" + (int)(100 * (curAngleY / ONE_SPIN)) + "%";
            }
            
        }
        else
        {
            fadeWaitTime += Time.deltaTime;
        }
        
    }

    /// <summary>
    /// After completion the state returns to IDLE, so later OnTriggerStay calls do nothing until
    /// OnTriggerEnter sets ACTIVE again.
    /// </summary>
    public void UpdateComplete()
    {
       
        StartCoroutine(Wait(3.0f));
       
        SetState(CURRENT_STATE.IDLE);
        Debug.Log("updating complete");
    }

    public void UpdateProgressAudio(float newAngle)
    {
        timeSinceLastProgressSound += Time.deltaTime;
        if (newAngle > 0.0f && timeSinceLastProgressSound > 0.1f)
        {
            timeSinceLastProgressSound = 0.0f;
        }
    }

    IEnumerator Wait(float duration)
    {
        yield return new WaitForSeconds(duration);
    }


    /// <summary>
    /// Any entering collider sets ACTIVE; the Car tag and ColliderWall name filter are applied only
    /// in OnTriggerStay.
    /// </summary>
    public override void  OnTriggerEnter(Collider other)
    {
        currentState = CURRENT_STATE.ACTIVE;
    }

    void OnTriggerStay(Collider other)
    {


        // Physics calls this on each step while a collider stays inside, so each call adds at most
        // 2 degrees. Reaching 360 needs at least 180 sliding steps, for example 3.6 s at 50 steps
        // per second.
        if (other.CompareTag("Car") && other.name != "ColliderWall")
        {

            switch (currentState)
            {

                case CURRENT_STATE.ACTIVE:
                    UpdateActive(other);
                    break;
                case CURRENT_STATE.COMPLETE:
                    UpdateComplete();
                    break;
                default:
                    break;


            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Car"))
        {
            // Leaving starts the drain. Resetting fadeWaitTime restarts the 5 second wait, and
            // re-entering switches back to ACTIVE, resuming from whatever progress is left.
            SetState(CURRENT_STATE.FADING);
            fadeWaitTime = 0.0f;
            timeSinceLastProgressSound = 0.0f;
        }
        else
        {
            Debug.Log("Non-Car object OnTriggerExit");
        }
    }

    float ComputeRotation(Collider other)
    {

        Vector3 currentFwd = other.transform.forward;
        // Vector3.Angle is unsigned, so turning left and right both add to the total rather than
        // cancelling.
        float deltaAngleY = Mathf.Abs(Vector3.Angle(currentFwd, lastFwd));
        deltaAngleY = Mathf.Clamp(deltaAngleY, 0.0f, 2.0f);
        return deltaAngleY;

    }

    /// <summary>
    /// The parameter shadows the field of the same name; the caller passes the updated field value.
    /// </summary>
    bool hasCompletedOneSpin(float curAngleY)
    {
        if (curAngleY >= ONE_SPIN)
        {
            Debug.Log("One spin completed");
            UnlockingAction();
            textDisplay.text = "100%";
            StartCoroutine(FadeOutText());
            return true;
        }
        return false;
    }

    public void SetState(CURRENT_STATE newState)
    {
        currentState = newState;
    }

    /// <summary>
    /// Plays the mission-complete sound, then forwards MISSION_CONSTANT to the world's mission
    /// manager selected by WORLD_CONSTANT. An unknown world only logs, so nothing is unlocked.
    /// </summary>
    public override void UnlockingAction()
    {
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.MISSION_COMPLETE);
        switch (WORLD_CONSTANT)
        {
            
            case Constants.WORLD_1_CONSTANT:
                WorldManager.missionManager.world_1_MissionManager.UnlockSpinMission(MISSION_CONSTANT);
                break;
            case Constants.WORLD_2_CONSTANT:
                WorldManager.missionManager.world_2_MissionManager.UnlockSpinMission(MISSION_CONSTANT);
                break;
            case Constants.WORLD_3_CONSTANT:
                WorldManager.missionManager.world_3_MissionManager.UnlockSpinMission(MISSION_CONSTANT);
                break;
            case Constants.WORLD_4_CONSTANT:
                WorldManager.missionManager.world_4_MissionManager.UnlockSpinMission(MISSION_CONSTANT);
                break;
            case Constants.WORLD_5_CONSTANT:
                WorldManager.missionManager.world_5_MissionManager.UnlockSpinMission(MISSION_CONSTANT);
                break;
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                break;

        }
    }

    /// <summary>
    /// MissionChecker.Start calls this; an unknown world returns false, so the zone stays active.
    /// </summary>
    public override bool isThisMissionUnlocked()
    {
        switch (WORLD_CONSTANT)
        {
            case Constants.WORLD_1_CONSTANT:
                return WorldManager.missionManager.world_1_MissionManager.isSpinMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_2_CONSTANT:
                return WorldManager.missionManager.world_2_MissionManager.isSpinMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_3_CONSTANT:
                return WorldManager.missionManager.world_3_MissionManager.isSpinMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_4_CONSTANT:
                return WorldManager.missionManager.world_4_MissionManager.isSpinMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_5_CONSTANT:
                return WorldManager.missionManager.world_5_MissionManager.isSpinMissionUnlocked(MISSION_CONSTANT);
                
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                return false;
                
        }

    }
}

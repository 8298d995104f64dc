/*
 * Slows game time while the player passes close to solid objects at high speed on the x axis.
 * Entering a SolidObject trigger with absolute x velocity above minimumXVelocity sets
 * isInProximity and ramps Time.timeScale down. Staying in any trigger with too little x speed, or
 * overall speed under 30, marks the bonus invalid and ramps time back up, as does leaving a
 * SolidObject trigger while the bonus is still valid. Each ramp stops the running one first.
 */
using UnityEngine;
using System.Collections;
using XInputDotNetPure;


public class ProximitySensor : MonoBehaviour
{
    public static bool isInProximity;
    private bool invalidProximityBonus;
    public float minimumXVelocity = 40.0f;
    public float minimumTimeScale = 0.13f;

    // Use this for initialization
    void Start()
    {
        isInProximity = invalidProximityBonus = false;

    }
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("SolidObject"))
        {
            if (Mathf.Abs(GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity.x) > minimumXVelocity)
            {
                isInProximity = true;
                invalidProximityBonus = false;
                // Stopping all coroutines first keeps the slow and speed-up ramps from both
                // writing timeScale.
                StopAllCoroutines();   // one time scale change at a time
                StartCoroutine(SlowTimeScale());
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!invalidProximityBonus)
        {
            if (Mathf.Abs(GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity.x) < minimumXVelocity || GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity.magnitude < 30)
            {
                StopAllCoroutines();
                StartCoroutine(IncreaseTimeScale());
                invalidProximityBonus = true;
                Debug.Log("invalid proximity bonus");
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        // hit an obstacle within speed threshold
        if (other.CompareTag("SolidObject") && isInProximity && !invalidProximityBonus)
        {
            StopAllCoroutines();
            StartCoroutine(IncreaseTimeScale());
        }
    }


    IEnumerator SlowTimeScale()
    {
        // Steps through 1, 0.94, 0.88 and so on, one step per frame; with the default 0.13 it
        // stops near 0.16 after about 15 frames.
        for (float f = 1f; f >= minimumTimeScale; f -= 0.06f)
        {
            Time.timeScale = f;
            yield return null;
        }
        yield return null;
    }

    IEnumerator IncreaseTimeScale()
    {
        // Rises by 0.02 per frame, taking about 44 frames from 0.13; if x speed falls below the
        // minimum, it snaps to 1 and ends early.
        for (float f = minimumTimeScale; f <= 1f; f += 0.02f)
        {
            Time.timeScale = f;
            if (f == 1f)
            {
                isInProximity = false;
            }
            if (Mathf.Abs(GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity.x) < minimumXVelocity)
            {
                Time.timeScale = 1f;
                isInProximity = false;
                yield break;
            }
            yield return null;
        }
        // Forces exactly 1 after the loop, since the float steps can stop just short of it.
        Time.timeScale = 1f;
        isInProximity = false;
    }
}

/*
 * Scores a near-pass bonus while the player's car stays inside this trigger. Each physics step
 * computes a bonus from sideways speed and closeness, keeping the best. On exit, if the subclass
 * reports the right direction, the best is rounded down to hundreds. It is then passed to
 * OnClippingPointCompleted, announced with a bell and shown, and a cooldown starts. InvalidBonus
 * voids the current pass until the next exit resets it.
 */
using UnityEngine;

public abstract class ClippingPoint : GymkhanaObstacle
{
    GameObject player;

    int currentBonus;
    int bestBonus;

    bool validBonus;
    
    /// <summary>
    /// Distance factor bound: the bonus factor is 8 minus the distance, kept between 2 and 8.
    /// </summary>
    const float MAX_DIST = 8.0f;

    public abstract bool IsPlayerTravellingInCorrectDirection();
    
    public abstract void OnClippingPointCompleted(int bestBonus);

    public override void Start()
    {
        base.Start();
        Reset();
    }

    private void Reset()
    {
        currentBonus = bestBonus = 0;
        validBonus = true;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void UpdateIdle()
    {
    }

    public override void UpdateActive(Collider other)
    {
    }

    public override void UpdateComplete()
    {
    }

    public override void UpdateFading()
    {
    }

    void OnTriggerEnter(Collider other)
    {

    }
    void OnTriggerStay(Collider other)
    {
        // Skips scoring once the pass is voided or while cooling down.
        if (validBonus && currentState != CURRENT_STATE.COOLDOWN)
        {

            Vector3 localPlayerVelocity = Vector3.zero;

            // The player object is cached on first use. Velocity is read fresh from the level
            // manager each step.
            if (player == null && GameEntryPoint.levelManager != null)
            {
                player = GameEntryPoint.levelManager.playerManager.PlayerObject;
            }

            if (player != null && other.CompareTag("Car") && other.name != "ColliderWall")
            {
                if (GameEntryPoint.levelManager != null)
                {
                    Vector3 worldVelocity = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity;
                    localPlayerVelocity = GameEntryPoint.levelManager.playerManager.PlayerObject.transform.InverseTransformDirection(worldVelocity);
                }

                // Local x is sideways speed and local z is forward speed, both taken as magnitudes
                // so direction does not matter.
                float velocityX = Mathf.Abs(localPlayerVelocity.x);
                float velocityZ = Mathf.Abs(localPlayerVelocity.z);

                float dist = Vector3.Distance(transform.position, player.transform.position);

                // Closer gives a larger factor. Distance 1 gives |8-1| = 7; distance 7 gives 1,
                // raised to 2; distance 10 gives 2; distance 0 gives 8.
                dist = Mathf.Clamp(Mathf.Abs(MAX_DIST - dist), 2.0f, MAX_DIST);

                if (velocityX > 4.5f && velocityZ > 2.0f)
                {
                    // Example: sideways 6 with factor 7 gives 420. Below 4.5 sideways or 2 forward
                    // the step scores 0, though the best so far is kept.
                    currentBonus = (int)((velocityX * dist) * 10.0f);
                }
                else
                {
                    currentBonus = 0;
                }

                if (currentBonus > bestBonus)
                {
                    bestBonus = currentBonus;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (validBonus && other.CompareTag("Car") && other.name != "ColliderWall" && currentState != CURRENT_STATE.COOLDOWN && bestBonus > 0)
        {
            if (IsPlayerTravellingInCorrectDirection())
            {
                // Integer division truncates to hundreds: 420 becomes 400, and 99 becomes 0, which
                // awards nothing.
                bestBonus = bestBonus / 100;
                bestBonus *= 100;

                if (bestBonus > 0)
                {
                    OnClippingPointCompleted(bestBonus);
                    // Bell pitch follows the rounded bonus: 700 and up is high, 400 to 600 medium,
                    // 100 to 300 low.
                    if (bestBonus > 600)
                    {
                        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_HIGH);
                    }
                    else if (bestBonus > 350)
                    {
                        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_MED);
                    }
                    else
                    {
                        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_LOW);
                    }

                    if (GameEntryPoint.levelManager != null) {
                        BonusDisplay.AddBonus(Mathf.Abs(bestBonus * GameEntryPoint.levelManager.pointsManager.GetMultiplier()), 0.0f);
                    } else {
                        BonusDisplay.AddBonus(Mathf.Abs(bestBonus), 0.0f);
                    }
                }
            }

            // Cooldown and reset happen after any qualifying exit, even when direction was wrong
            // or rounding left 0.
            StartCoroutine(CooldownWithoutText());
            Reset();
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// The flag stays false until the next OnTriggerExit resets it, so that exit awards nothing.
    /// </summary>
    public void InvalidBonus()
    {
        if (Debug.isDebugBuild)
            Debug.Log("HIT CLIPPING OBJECT!");

        validBonus = false;

    }
}

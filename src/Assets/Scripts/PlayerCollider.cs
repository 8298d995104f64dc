/*
 * Handles the player car's collision effects. Awake spawns a ScrapeSparks particle object as a
 * child, and both handlers move it to the contact point before emitting. A hit on anything other
 * than bonus blocks, clipping points and trackside tyres scales sparks and rumble by impact speed,
 * and a hard hit on certain child colliders reports a crash to the level's points manager. Tyres
 * hit fast play a bass bump instead. While a contact persists, it emits a spark every few
 * callbacks if the car's forward or backward speed is high.
 */
using UnityEngine;
using XInputDotNetPure;

public class PlayerCollider : MonoBehaviour
{
    private ParticleSystem sparkParticleSystem;
    
    /// <summary>
    /// Counts OnCollisionStay callbacks across all touching colliders since the last spark check,
    /// and is reset only when a check passes.
    /// </summary>
    private int skipFrames;

    private const int NUM_FRAMES_TO_SKIP = 4;   // number of frames to check collisions
    /// <summary>
    /// Relative speed that maps to full intensity: 25 gives 0.5, and 50 or more gives 1.
    /// </summary>
    private float MAX_MAGNITUDE = 50.0f;


    void Awake()
    {
        LoadScrapeSparks();

        skipFrames = 0;
    }

    void LoadScrapeSparks()
    {
        GameObject sparkObject = Instantiate(Resources.Load("Prefabs/CarEffects/ScrapeSparks", typeof(GameObject))) as GameObject;
        sparkObject.transform.parent = this.transform;
        sparkObject.transform.position = this.transform.position;
        sparkParticleSystem = sparkObject.GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Spawns AmbientDust as a child placed 25 units above the car.
    /// </summary>
    void LoadAmbientDust()
    {
        GameObject dustObject = Instantiate(Resources.Load("Prefabs/CarEffects/AmbientDust", typeof(GameObject))) as GameObject;
        dustObject.transform.parent = this.transform;
        dustObject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 25.0f, this.transform.position.z);
    }

    
    void OnCollisionEnter(Collision other)
    {
        if (!other.gameObject.CompareTag("BonusBlock") && !other.gameObject.CompareTag("ClippingPoint") && !other.gameObject.CompareTag("TracksideTire"))
        {
                // HIT SOMETHING


                    if (other.relativeVelocity.magnitude > 1.0f)
                    {
                        // Example: a relative speed of 30 gives an intensity of 0.6.
                        float intensity = Mathf.Clamp(other.relativeVelocity.magnitude / MAX_MAGNITUDE, 0.0f, 1.0f);
                        Vector3 contact = other.contacts[0].point;

                        //put the sparks at the point of collision
                        sparkParticleSystem.gameObject.transform.position = contact;

                        // Above 20 emits 10 sparks and above 10 emits 5; between 1 and 10 no
                        // sparks are emitted, but the motors still rumble.
                        if (other.relativeVelocity.magnitude > 20.0f)
                        {
                            sparkParticleSystem.Emit(10);
                        }
                        else if (other.relativeVelocity.magnitude > 10.0f)
                        {
                            sparkParticleSystem.Emit(5);
                        }
                        // Strength is intensity * 1.6, so an intensity of 0.5 passes 0.8 as the
                        // second argument to both motors.
                        float vibrationStrength = intensity * 0.8f * 2.0f;
                        VibrationSingleton.instance.VibrateLeftMotor(intensity, vibrationStrength);
                        VibrationSingleton.instance.VibrateRightMotor(intensity, vibrationStrength);
                    }

                    // detect crash using stricter conditions
                    if ((other.relativeVelocity.magnitude > 17.0f) && !other.gameObject.CompareTag("BonusBlock"))
                    {
                        // A crash is only counted inside a level, and never against objects on the
                        // IgnoreCollisions layer.
                        if ((GameEntryPoint.levelManager != null) && other.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollisions"))
                        {
                            // Contacts are checked in order, and the first one that qualifies
                            // reports the crash.
                            for (int i = 0; i < other.contacts.Length; i++)
                            {
                                // A contact on this car's child named Collider counts as a crash
                                // unless the other collider is tagged EventGround.
                                if (other.contacts[i].thisCollider.gameObject.name == "Collider" && other.collider.tag != "EventGround")
                                {
                                    GameEntryPoint.levelManager.pointsManager.Crash();
                                    break;  // one crash per impact, however many contact points
                                }
                                else if (other.contacts[i].thisCollider.gameObject.name == "ColliderWall")
                                {

                                    // On ColliderWall a crash also needs the x part of the
                                    // relative velocity to exceed 24; otherwise later contacts are
                                    // still checked.
                                    if (Mathf.Abs(other.relativeVelocity.x) > 24.0f)
                                    {
                                        GameEntryPoint.levelManager.pointsManager.Crash();
                                        break;
                                    }
                                }
                            }
                        }
                }
            }
            
            else if ((other.relativeVelocity.magnitude > 10.0f) && other.gameObject.CompareTag("TracksideTire"))
                {
                    // Tyres hit faster than 10 only play a bass bump, with no sparks, rumble or
                    // crash.
                    AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BONUS_BASSBUMP);
                }
                else //clipping
                {
                // Reached for BonusBlock, ClippingPoint and slow TracksideTire hits; every one of
                // these except ClippingPoint plays the boom.
                if (!other.gameObject.CompareTag("ClippingPoint"))
                {
                        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BOOM);

                        // Uses the other body's speed: under 15 calls the motor with (0.3, 0.5),
                        // otherwise with (0.6, 0.2).
                        if (other.rigidbody.velocity.magnitude < 15.0f)
                        {
                            VibrationSingleton.instance.VibrateRightMotor(0.3f, 0.5f);
                        }
                        else
                        {
                            VibrationSingleton.instance.VibrateRightMotor(0.6f, 0.2f);
                        }
                }
     
            }
        }


    void OnCollisionStay (Collision collInfo)
    {
        skipFrames++;

        // The check runs once the counter reaches 4 and the other collider is on neither the
        // IgnoreCollisions nor the ClippingPoint layer.
        if (skipFrames >= NUM_FRAMES_TO_SKIP && collInfo.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollisions") && collInfo.collider.gameObject.layer != LayerMask.NameToLayer("ClippingPoint"))
        {
            skipFrames = 0;

            Vector3 velocity = Vector3.zero;
            if (WorldManager.playerManager != null)
            {
                // Converts the player rigidbody's velocity to car-local axes, trying
                // WorldManager's player first and then the level's; with neither, velocity stays
                // zero and no spark is emitted.
                velocity = WorldManager.playerManager.playerRigidBody.transform.InverseTransformDirection(WorldManager.playerManager.playerRigidBody.velocity);
            }
            else if (GameEntryPoint.levelManager != null)
            {
                velocity = GameEntryPoint.levelManager.playerManager.playerRigidBody.transform.InverseTransformDirection(GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity);
            }
            // Local z is forward and backward motion, so more than 5 either way emits one spark.
            if (Mathf.Abs(velocity.z) > 5.0f)
            {
                Vector3 contact = collInfo.contacts[0].point;

                //put the sparks at the point of collision
                sparkParticleSystem.gameObject.transform.position = contact;

                sparkParticleSystem.Emit(1);
            }
        }
    }
}

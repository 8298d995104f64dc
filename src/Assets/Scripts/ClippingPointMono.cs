/*
 * Reacts when the player's car hits a course marker. Objects on the IgnoreCollisions layer are
 * ignored; otherwise it plays particles chosen by the marker's tag, awards a clipping score
 * through whichever points manager exists, plays a sound, rumbles the right motor harder for
 * faster cars, and then hides the marker. LapPost markers play their child animation, disable
 * their collider after 0.6 s, fade their child renderers one step and destroy themselves. Other
 * markers only switch off their MeshRenderer, so their collider stays enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure;

public class ClippingPointMono : MonoBehaviour // named apart from the Gymkhana obstacle base class ClippingPoint
{


    void Start()
    {

    }

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.layer == LayerMask.NameToLayer("IgnoreCollisions"))
        {
            return;
        }

        if (other.gameObject.CompareTag("Player"))
        {
            //particles
            switch (GetComponent<Collider>().tag)
            {
                case "RedArrow":
                {
                        // For RedArrow, the collider named F gets Clip_02 and any other name gets
                        // Clip_01.
                        if (GetComponent<Collider>().name == "F") // F - outside corner (0, 270, 0)
                            ParticleSingleton.instance.PlayClippingParticles("Clip_02", transform);
                        else//E - inside corner  (0,90,0)
                            ParticleSingleton.instance.PlayClippingParticles("Clip_01", transform);
                    }
                    break;
                case "LapPost":
                    {
                        ParticleSingleton.instance.PlayClippingParticles("Clip_01", transform);
                        
                    }
                    break;

                case "ClippingPoint":
                    {

                        ParticleSingleton.instance.PlayClippingParticles("Clip_02", transform);   // flame thrower (on /off without particle system)

                    }
                    break;

                default:
                    break;
            }

            // WorldManager's points manager takes priority and the level manager's is used only
            // when that is null; with neither present, no score is given.
            if (WorldManager.pointsManager != null)
            {
                WorldManager.pointsManager.Score(ScoringVars.CLIPPING);
            }
            else if (GameEntryPoint.levelManager != null)
            {
                GameEntryPoint.levelManager.pointsManager.Score(ScoringVars.CLIPPING);
            }

            

            //allow flame thrower particles to repeat after a brief delay
            StartCoroutine(ToggleCollider());

            if (GetComponent<Collider>().tag == "RedArrow")
                AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.UI_TAP);
            else
                AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BLOW_OFF_VALVE);


            // Uses the player's speed: 10 gives the 0.2 call, while 12 or more gives 0.4, both
            // with 0.3 as the second argument.
            if (other.rigidbody.velocity.magnitude < 12.0f)
            {
                VibrationSingleton.instance.VibrateRightMotor(0.2f, 0.3f);
            }
            else
            {
                VibrationSingleton.instance.VibrateRightMotor(0.4f, 0.3f);
            }

            // LapPost markers take the animated fade path, and every other tag just has its
            // MeshRenderer switched off.
            if (GetComponent<Collider>().tag == "LapPost")
                StartCoroutine(FadeObject());
            else
                ToggleGameObject(false);

        }

    }

    /// <summary>
    /// Waits 0.16 s of scaled game time and then enables this object's collider.
    /// </summary>
    IEnumerator ToggleCollider()
    {
        yield return new WaitForSeconds(0.16f);

        GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Public switch for the collider that also logs the object name, whether it is tagged LapPost,
    /// and the requested state.
    /// </summary>
    public void ToggleCollider(bool isEnable)
    {
        print("Magenta/Gold:  name = " + transform.name + "    is basketball:  " + transform.gameObject.CompareTag("LapPost")
            +"   state:  " + isEnable);

        GetComponent<Collider>().enabled = isEnable;
    }

    void ToggleGameObject(bool toggle)
    {
        GetComponent<MeshRenderer>().enabled = toggle;
    }

    /// <summary>
    /// Sets emission on each ParticleSystem on this object and its active children; the
    /// EmissionModule value writes straight through to its system, so no reassignment is needed.
    /// </summary>
    void ToggleFire(bool toggle)
    {
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
        {
            ParticleSystem.EmissionModule em;
            em = ps.emission;
            em.enabled = toggle;
        }
    }

    /// <summary>
    /// Plays the first Animation found on this object or its children, waits 0.6 s, disables the
    /// collider so the marker cannot score again, then starts the fade.
    /// </summary>
    IEnumerator FadeObject()
    {
        // basketball anim
        GetComponentInChildren<Animation>().Play();
        
        yield return new WaitForSeconds(0.6f);

        GetComponent<Collider>().enabled = false;

        StartCoroutine(SmoothHide());
    }

    IEnumerator SmoothHide()
    {
        // speed at which the object will fade
        float fadeSpeed = 1.5f;

        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        // Walks the renderers from last to first. Each one except the two named basketball parts
        // has its alpha lowered once by fadeSpeed * deltaTime, e.g. 1.5 * 0.016 = 0.024 at 60 fps.
        // Reading .material gives that renderer its own material instance, so other objects that
        // share the material keep their colour.
        for (int i = renderers.Length; i > 0; i--)
        {

            // getting the current color of the renderer
            Color objColor = renderers[i - 1].material.color;

            // don't fade the "main body" of the basketball and crossbeam
            if (renderers[i - 1].name != "Basketball_Main_Body" && renderers[i - 1].name != "Basketball_Crossbeam")
            {
                // getting the alpha of the renderer
                float fadeAmount = objColor.a - (fadeSpeed * Time.deltaTime);

                // setting the opaque value of the color
                objColor = new Color(objColor.r, objColor.g, objColor.b, fadeAmount);

                // assigning the color to the material
                renderers[i - 1].material.color = objColor;
            }
        }

        // Waits that same short span, about 0.024 s at 60 fps, before destroying the whole
        // GameObject.
        yield return new WaitForSeconds(fadeSpeed * Time.deltaTime);

        if (transform.gameObject != null)
            Destroy(transform.gameObject);

        // Destroy takes effect at the end of the frame, so this line still runs and hides the
        // MeshRenderer first.
        ToggleGameObject(false);
    }
}

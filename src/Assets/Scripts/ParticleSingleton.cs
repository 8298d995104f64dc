using UnityEngine;

// Plays the one-shot particle effects of the level pieces, loaded like the other particle prefabs
// (Resources "Prefabs/Particles/<name>"), at the piece that asked for them.
public class ParticleSingleton : MonoBehaviour
{
    public static ParticleSingleton instance;

    void Awake()
    {
        instance = this;
    }

    public void PlayClippingParticles(string particleName, Transform at)
    {
        Instantiate(Resources.Load("Prefabs/Particles/" + particleName), at.position, at.rotation);
    }
}

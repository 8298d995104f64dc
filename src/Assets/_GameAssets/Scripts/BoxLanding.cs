/*
 * Plays one of three bell sound effects when something enters this object's trigger, picked by
 * soundIndex.
 */
using UnityEngine;

public class BoxLanding : MonoBehaviour
{
    public int soundIndex = 1; // 1 = metal, 2 = wood, 3 = plastic

    /// <summary>
    /// Values other than 1, 2 or 3 play nothing; every entering collider plays the sound again.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (soundIndex == 1)
        {
            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_LOW);
        }
        else if (soundIndex == 2)
        {
            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_MED);
        }
        else if (soundIndex == 3)
        {
            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_HIGH);
        }
    }
}

/*
 * Mutes every AudioSource on this object and its active children at Awake, then unmutes them at
 * the end of that frame, so sounds started during startup stay silent.
 */
using UnityEngine;
using System.Collections;

public class TempMuteOnAwake : MonoBehaviour 
{
    void Awake()
    {
        StartCoroutine(TempDisableAudioUI());
    }

    private IEnumerator TempDisableAudioUI()
    {
        // The array is taken once, so sources added during that frame are neither muted nor
        // unmuted.
        AudioSource[] audioSources = gameObject.GetComponentsInChildren<AudioSource>();

        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.mute = true;
        }

        // mute for a single frame to stop any startup actions
        yield return new WaitForEndOfFrame();

        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.mute = false;
        }
    }
}

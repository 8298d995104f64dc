/*
 * Sets every AudioSource on this object and its active children to the saved effects volume at
 * Awake. LoadVolume can be called again after the setting changes.
 */
using UnityEngine;

public class SetVolumeOnAwake : MonoBehaviour
{
	private void Awake()
    {
        LoadVolume();
	}

    public void LoadVolume()
    {
        AudioSource[] audioSources = transform.GetComponentsInChildren<AudioSource>();
        var desiredVolume = SettingsManager.GetEffectsVolume();
        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.volume = desiredVolume;
        }
    }
}

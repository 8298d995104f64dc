/*
 * Music volume selector with eleven steps, where index 0 to 10 maps to 0% to 100% and the raw
 * index is what gets saved. A save writes the index and lets SettingsManager enable or stop the
 * music, which happens at index 0. It then pushes the scaled volume onto the first AudioSource
 * under the audio singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: music volume selector
/// </summary>
public class MusicVolumeOption : Option
{
    //===START===================================
    public override void Start()
    {
        //LOAD FROM SAVE, full volume by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10);

        stringList = new List<String>();
        stringList.Add("music volume - 0%");
        stringList.Add("music volume - 10%");
        stringList.Add("music volume - 20%");
        stringList.Add("music volume - 30%");
        stringList.Add("music volume - 40%");
        stringList.Add("music volume - 50%");
        stringList.Add("music volume - 60%");
        stringList.Add("music volume - 70%");
        stringList.Add("music volume - 80%");
        stringList.Add("music volume - 90%");
        stringList.Add("music volume - 100%");

        optionListLength = ((stringList.Count) - 1);

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, index);
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().UpdateSettings();

        // The value is scaled, not raw: index 10 gives 10 / 10 * 0.7 = 0.7, and index 5 gives
        // 0.35.
        float volume = SettingsManager.GetMusicVolume();

        AudioSource[] mainMenuAudioSource = AudioSingleton.instance.GetComponentsInChildren<AudioSource>();

        if (mainMenuAudioSource != null) {
            // Only the first AudioSource found under the singleton is changed; any others keep
            // their volume.
            mainMenuAudioSource[0].volume = volume;
        }
    }
}

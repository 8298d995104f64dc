/*
 * Lets the player step the effects volume through eleven levels. The index 0 to 10 is both the
 * list position and the value saved. Each save writes the index and flushes the save. It then has
 * the audio singleton and the UI audio source reload their volumes, so both pick up the new level
 * straight away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: effect volume selector
/// </summary>
public class EffectsVolumeOption : Option
{
    private SetVolumeOnAwake UI_Audio;

    public override void Start()
    {
        // A missing key gives 10, which selects the last entry, 100%.
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, 10);

        stringList = new List<string>();
        stringList.Add("effects volume - 0%");
        stringList.Add("effects volume - 10%");
        stringList.Add("effects volume - 20%");
        stringList.Add("effects volume - 30%");
        stringList.Add("effects volume - 40%");
        stringList.Add("effects volume - 50%");
        stringList.Add("effects volume - 60%");
        stringList.Add("effects volume - 70%");
        stringList.Add("effects volume - 80%");
        stringList.Add("effects volume - 90%");
        stringList.Add("effects volume - 100%");

        optionListLength = ((stringList.Count) - 1);
        // Save uses this reference later, so the scene needs an object named AudioForUI with a
        // SetVolumeOnAwake component.
        UI_Audio = GameObject.Find("AudioForUI").GetComponent<SetVolumeOnAwake>();
        base.Start();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, index);
        SaveGame.Save();
        AudioSingleton.instance.InitializeVolumes();
        UI_Audio.LoadVolume();
    }
}

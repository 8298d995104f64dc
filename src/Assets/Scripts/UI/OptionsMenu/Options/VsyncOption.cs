using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: vsync on/off selector
/// </summary>
public class VsyncOption : Option
{
    private const int OFF = 0;
    private const int ON = 1;

    //===START===================================
    public override void Start()
    {
        //LOAD FROM SAVE - vsync Off by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, 0);
        // SetVsync writes the index straight into QualitySettings.vSyncCount. Only 0 (off) and 1
        // (every vertical blank) can be reached.
        optionListLength = 1;

        //OPTIONS DEFINITION
        stringList = new List<String>();
        stringList.Add("vsync Off");
        stringList.Add("vsync On");

        base.Start();
    }

    //===SAVING======================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, index);
        // Only vsync is reapplied, not the rest of UpdateSettings.
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().SetVsync();
    }
}

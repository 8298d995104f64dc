using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: fullscreen selector
/// </summary>
public class FullscreenOption : Option
{
    private const int OFF = 0;
    private const int ON = 1;

    //===START===================================
    public override void Start()
    {
        //LOAD FROM SAVE - fullscreen on by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, 1);
        // Two entries, so the highest valid index is 1. The index is stored as is: 0 is off and 1
        // is on, which SetFullscreen compares against 1.
        optionListLength = 1;

        //OPTIONS DEFINITION
        stringList = new List<String>();
        stringList.Add("Fullscreen Off");
        stringList.Add("Fullscreen On");

        base.Start();
    }

    //===SAVING==========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, index);
        // SetFullscreen reapplies the saved resolution as well, because Screen.SetResolution takes
        // the size and the mode together.
        SettingsManager.SetFullscreen();
    }
}

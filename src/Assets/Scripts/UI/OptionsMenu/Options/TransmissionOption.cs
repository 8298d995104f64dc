using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: Transmission Selector
/// </summary>
public class TransmissionOption : Option
{
    private const int OFF = 0;
    private const int ON = 1;

    //===START====================================
    public override void Start()
    {
        //LOAD FROM SAVE - automatic transmission on by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, 1);
        // Index 0 is manual and 1 is auto, so the stored AUTOMATIC_TRANSMISSION value is 1 when
        // automatic. Save writes the key without applying it.
        optionListLength = 1;

        //OPTIONS DEFINITION
        stringList = new List<String>();
        stringList.Add("transmission - manual");
        stringList.Add("transmission - auto");

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, index);
    }
}

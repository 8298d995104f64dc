using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: steer assist selector
/// </summary>
public class SteerAssistOption : Option
{
    private const int OFF = 0;
    private const int ON = 1;

    //===START====================================
    public override void Start()
    {
        //LOAD FROM SAVE - steer assist on by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, 1);
        // The index is stored as is, 0 for off and 1 for on. Save only writes the key and applies
        // nothing here.
        optionListLength = 1;

        //OPTIONS DEFINITION
        stringList = new List<String>();
        stringList.Add("steer assist - off");
        stringList.Add("steer assist - on");

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, index);
    }
}

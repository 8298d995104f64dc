using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: graphics selector
/// </summary>
public class GraphicsOption : Option
{
    //===START====================================
    public override void Start()
    {
        //LOAD FROM SAVE, quality level 2 by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2);
        
        stringList = new List<String>();
        // The entries come from the project's quality levels, so the saved index is a
        // QualitySettings level. SettingsManager.OnEnable passes it to SetQualityLevel.
        var names = QualitySettings.names;
        foreach (var level in names)
        {
            stringList.Add(level);
        }
 
        optionListLength = ((stringList.Count) - 1); //0 based, so subtract 1

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, index);
        // SettingsManager sits on the AudioSingleton object.
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().UpdateSettings();
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu - display/hide SplashScreen Selector
/// </summary>
public class SplashScreenOption : Option
{
    private const int OFF = 0;
    private const int ON = 1;

    //===START====================================
    public override void Start()
    {
        //LOAD FROM SAVE - show splash screen by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 1);
        // The index doubles as the stored value: 0 is off and 1 is on. SettingsManager reads 1 as
        // enabled.
        optionListLength = 1;

        //OPTIONS DEFINITION
        stringList = new List<String>();
        stringList.Add("splash screen - off");
        stringList.Add("splash screen - on");

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, index);
        // UpdateSettings rereads the splash flag, so isSplashScreenEnabled reflects the change
        // without re-enabling SettingsManager.
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().UpdateSettings();
        print(index);
    }
}

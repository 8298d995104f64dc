/*
 * Builds the resolution choices from the modes the screen reports, adds a final auto entry, and
 * selects the one that matches the saved width and height. An index i below resolutions.Length
 * means resolutions[i]. An index equal to resolutions.Length means auto, which is saved as 0 x 0.
 * Every save applies the display again through SettingsManager.SetFullscreen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu - resolution selector
/// </summary>
public class ResolutionOption : Option
{
    private Resolution[] resolutions;

    //===START====================================
    public override void Start()
    {
        int gameSettingsResolutionWidth = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
        int gameSettingsResolutionHeight = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);

        // -1 marks "no match yet". If several reported modes share the saved size, for example at
        // different refresh rates, the last one wins.
        index = -1;

        stringList = new List<String>();
        resolutions = Screen.resolutions;
        int iterations = 0;
        foreach (Resolution r in resolutions)
        {
            stringList.Add("resolution - " + r.width + " x " + r.height);
            if (r.width == gameSettingsResolutionWidth && r.height == gameSettingsResolutionHeight)
            {
                index = iterations;
            }

            iterations += 1;
        }

        //our not so supported auto setting
        stringList.Add("resolution - auto");

        //check auto setting
        if (index == -1)
        {
            // For example, with 12 reported modes and no match, index becomes 12, the auto entry;
            // a saved 0 x 0 also ends up here.
            index = resolutions.Length;
        }

        optionListLength = ((stringList.Count) - 1); //0 based, so subtract 1

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        if (index == resolutions.Length)
        {
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);
        }
        else
        {
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, resolutions[index].width);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, resolutions[index].height);
        }

        SettingsManager.SetFullscreen();
    }
}

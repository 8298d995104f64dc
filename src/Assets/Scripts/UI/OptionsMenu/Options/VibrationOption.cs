/*
 * Vibration strength selector with indexes 0 to 10 for 0% to 100%. Each save stores the index and
 * reinitialises the vibration singleton. It then plays a sample pulse on the left motor at
 * strength index / 10, so each step can be felt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: vibration volume selector
/// </summary>
public class VibrationOption : Option
{
    //===START====================================
    public override void Start()
    {
        //LOAD FROM SAVE - COllision vibration 100% by default
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 10);

        stringList = new List<String>();
        stringList.Add("vibration strength - 0%");
        stringList.Add("vibration strength - 10%");
        stringList.Add("vibration strength - 20%");
        stringList.Add("vibration strength - 30%");
        stringList.Add("vibration strength - 40%");
        stringList.Add("vibration strength - 50%");
        stringList.Add("vibration strength - 60%");
        stringList.Add("vibration strength - 70%");
        stringList.Add("vibration strength - 80%");
        stringList.Add("vibration strength - 90%");
        stringList.Add("vibration strength - 100%");

        optionListLength = ((stringList.Count) - 1);

        base.Start();
    }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, index);
        VibrationSingleton.instance.Init();
        // Float division matters here: with integer division, index / 10 would be 0 for every
        // index below 10. Index 3 gives 0.3, and index 0 gives a pulse of zero strength.
        VibrationSingleton.instance.VibrateLeftMotor(0.5f, index / 10f);
    }
}

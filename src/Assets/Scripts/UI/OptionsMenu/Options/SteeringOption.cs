/*
 * Steering sensitivity selector whose saved index 0 to 9 maps to 10% to 100%, so the label shows
 * (index + 1) × 10%. There is no 0% entry. Saving only stores the index and applies nothing else.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu: steering sensitivty selector
/// </summary>
public class SteeringOption : Option
{
    //===START====================================
    public override void Start()
     {
         //LOAD FROM SAVE, toggle Medium by default
         index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, 4);

         // Ten entries, so optionListLength is 9, and the default index 4 shows 50%.
         stringList = new List<String>();
         stringList.Add("steering sensitivity - 10%");
         stringList.Add("steering sensitivity - 20%");
         stringList.Add("steering sensitivity - 30%");
         stringList.Add("steering sensitivity - 40%");
         stringList.Add("steering sensitivity - 50%");
         stringList.Add("steering sensitivity - 60%");
         stringList.Add("steering sensitivity - 70%");
         stringList.Add("steering sensitivity - 80%");
         stringList.Add("steering sensitivity - 90%");
         stringList.Add("steering sensitivity - 100%");
         optionListLength = ((stringList.Count) - 1);

         base.Start();
     }

    //===SAVING========================
    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, index);
    }
}

/*
 * Offers easy, medium or hard and keeps the chosen list position in saved settings.
 */
using UnityEngine;
using System.Collections.Generic;


public class DifficultyOption : Option
{
    public override void Start()
    {
        // Default position 1 is "difficulty - medium".
        index = SaveGame.GetInt (PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1);
        stringList = new List<string>();
        stringList.Add ("difficulty - easy");
		stringList.Add ("difficulty - medium");
		stringList.Add ("difficulty - hard");
		
		optionListLength = stringList.Count - 1;
        
        base.Start();
    }

	public override void Save ()
	{
		SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, index);
	}
}

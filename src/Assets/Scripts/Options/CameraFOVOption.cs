/*
 * Builds sixteen camera FOV labels, from 50 to 80 in steps of 2, restores the chosen list position
 * from saved settings, and saves that position back when asked.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraFOVOption : Option
{
    public override void Start()
    {
        // The default position 10 selects "camera fov - 70"; what is stored is a list position,
        // not a degree value.
        index = SaveGame.GetInt (PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, 10);
        stringList = new List<string>();
        stringList.Add ("camera fov - 50");
		stringList.Add ("camera fov - 52");
		stringList.Add ("camera fov - 54");
		stringList.Add ("camera fov - 56");
		stringList.Add ("camera fov - 58");
		stringList.Add ("camera fov - 60");
		stringList.Add ("camera fov - 62");
		stringList.Add ("camera fov - 64");
		stringList.Add ("camera fov - 66");
		stringList.Add ("camera fov - 68");
		stringList.Add ("camera fov - 70");
		stringList.Add ("camera fov - 72");
		stringList.Add ("camera fov - 74");
		stringList.Add ("camera fov - 76");
		stringList.Add ("camera fov - 78");
		stringList.Add ("camera fov - 80");
		
		// Highest valid position, 15 for these sixteen entries.
		optionListLength = stringList.Count - 1;
        
        base.Start();
    }

	public override void Save ()
	{
		SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, index);
	}
}

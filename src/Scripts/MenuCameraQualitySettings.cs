/*
 * Reads the saved quality level when the menu starts and logs a matching label. The value is only
 * printed and is not applied to any setting here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuCameraQualitySettings : MonoBehaviour
{
	private void Start () {
		LoadSettings();
	}
	
	/// <summary>
	/// Loads the game settings from save.
	/// </summary>
	public void LoadSettings(){
		
		// load save variables
		int qualityLevel = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2);
        
		// With no saved value the default 2 logs "med settings", and any value outside 0 to 3
		// falls to the default case.
		switch (qualityLevel)
		{
		    case 0:
		        print("ultra low settings");
		        break;
		    case 1:
		        print("low settings");
		        break;
		    case 2:
		        print("med settings");
		        break;
		    case 3:
				print("high settings");
		        break;
		    default:
		        print("unknown quality setting");
		        break;
		}

	}
}

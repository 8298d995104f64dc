/*
 * Awake switches input from the default map to the UI map; GoToFreeRoam plays the select sound and
 * fades to scene index 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GarageMenuNavigation : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
        ControlSchemeManager.EnableDefaultMap(false);
        ControlSchemeManager.EnableUIMap(true);
    }

    public void GoToFreeRoam()
    {
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.UI_SELECT);
        AutoFade.LoadLevel(5, 0.9f, 1f, Color.white);
    }
}

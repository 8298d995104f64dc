/*
 * Shows a consent screen with Agree and Disagree buttons and, on wake, preselects and highlights
 * one of them from saved settings. Either button handler records that the screen was completed
 * along with the choice, then changes scene the same way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


public class GDPRControl : MonoBehaviour
{

	[SerializeField]
	public GameObject Agree;

	[SerializeField]
	public GameObject Disagree;

	[SerializeField]
	public EventSystem EventSystem;

    public void Awake()
	{
		// On a first visit, with no completed flag saved, the highlight defaults to Agree; each
		// button needs children named ON and OFF, or Find returns null.
		if (PlayerPrefs.GetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 0) == 0)
		{
			Agree.transform.Find("ON").gameObject.SetActive(true);
			Agree.transform.Find("OFF").gameObject.SetActive(false);
			EventSystem.SetSelectedGameObject(Agree);
		}
		else
		{
			if (PlayerPrefs.GetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, 0) == 1)
			{
				Agree.transform.Find("ON").gameObject.SetActive(true);
				Agree.transform.Find("OFF").gameObject.SetActive(false);
				EventSystem.SetSelectedGameObject(Agree);
			}
			else
			{
				Disagree.transform.Find("ON").gameObject.SetActive(true);
				Disagree.transform.Find("OFF").gameObject.SetActive(false);
				EventSystem.SetSelectedGameObject(Disagree);
			}
		}

	}

	public void AcceptGDPR() {
		// The Decline handler below differs only in storing 0 for the setting.
		SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 1);
		SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, 1);
		AutoFade.LoadLevel(3, 0f, 1f, Color.white);
	}

	public void DeclineGDPR() {
		SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 1);
		SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, 0);
		AutoFade.LoadLevel(3, 0f, 1f, Color.white);
	}
}

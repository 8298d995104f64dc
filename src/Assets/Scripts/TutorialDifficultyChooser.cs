/*
 * Each instance stands for one difficulty level and underlines itself when that level is the saved
 * one. Driving the car into it saves that level and refreshes every chooser.
 */
using UnityEngine;

public class TutorialDifficultyChooser : MonoBehaviour
{
	[Range(0, 2)]
	public int difficulty;
	public GameObject underlineObject;


	void Start () {
		CheckDifficulty();
	}

	public void CheckDifficulty() {
		// With nothing saved, level 1 counts as current.
		if(difficulty == SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1)) {
			underlineObject.SetActive(true);
		}else {
			underlineObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider collider) {
		if(collider.CompareTag("Car")) {
			SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, difficulty);

			WorldManager.playerManager.LoadDifficulty();

			// play difficulty confirmation
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.CAR_SELECT1);

			CheckDifficulty();

			// Refreshing every chooser, this one included, moves the underline off the previous
			// choice.
			TutorialDifficultyChooser[] objs = FindObjectsOfType<TutorialDifficultyChooser>();
			foreach(var obj in objs){
				obj.CheckDifficulty();
			}

			SaveGame.Save();
		}
	}
}

// Values stored under PlayerPrefsConstants.GAME_MODE; they index LevelData.Modes
// { "Drift", "Gymkhana", "Mountain", "Tutorial", "TutorialNoDriftPoints", "NightEvent" }.
public enum GameMode
{
	MODE_DRIFT = 0,
	MODE_GYMKHANA = 1,
	MODE_GYMKHANA_MOUNTAIN = 2,
	MODE_GYMKHANA_TUTORIAL = 3,
	MODE_GYMKHANA_TOKYO = 4,
	MODE_NIGHT_DRIFT = 5,

	// Names used by the menu items for the same modes
	DRIFT_TRACK = MODE_DRIFT,
	DRIFTKHANA = MODE_GYMKHANA,
	TUTORIAL_DRIFT_TRACK = MODE_GYMKHANA_TUTORIAL
}

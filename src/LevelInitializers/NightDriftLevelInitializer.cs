/*
 * Saves NIGHT_EVENT as the game mode and then runs the empty base setup.
 */
using UnityEngine;

public class NightDriftLevelInitializer : LevelInitializer
{
	public override void Awake()
	{
		SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.NIGHT_EVENT);

		base.Awake();
	}
}

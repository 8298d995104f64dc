/*
 * Saves the drift value as the game mode and then runs the base level setup.
 */
using UnityEngine;

public class DriftLevelInitializer : LevelInitializer
{
	public override void Awake()
	{
		SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)LevelTypeStates.CURRENT_STATE.DRIFT);

		base.Awake();
	}
}

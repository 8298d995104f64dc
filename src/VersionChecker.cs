/*
 * On startup, when the completed-game animation flag is set, records the game as completed, clears
 * that flag, saves and unlocks the MasterDrifer achievement.
 */
using UnityEngine;

public class VersionChecker : MonoBehaviour
{
	void Awake()
	{
		if(SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION,0) == 1)
		{
			SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION_PLAYED,1);
			SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME,1);
			SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION,0);
			SaveGame.Save();

			Platform.Get().UnlockAchievement(GameAchievementNames.MasterDrifer);
		}
	}
}

/*
 * Trigger for Driftkhana track 5: when a Car enters, it records track position 4 and the mode and
 * leaderboard, saves, stores the respawn point, stops vibration and fades to the track.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class MenuItem_Gymkhana5 : LevelMenuItem
{
    /// <summary>
    /// leaderboard has to be set before base.Start, which uses it for the completed and total
    /// challenge display.
    /// </summary>
    public override void Start()
    {
        leaderboard = Leaderboard.Driftkhana_Track_5;
        base.Start();
    }

    #region Scene Change Triggers
    void OnTriggerEnter(Collider hit)
	{
		if (hit.CompareTag("Car"))
		{
            LevelData.GymkhanaTracksPosition = 4;
			SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, (int)GameModeEnum.Gymkhana);
			SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Driftkhana_Track_5);
			SaveGame.Save();

			SavePlayerSpawn();
            VibrationSingleton.instance.ClearVibration();
            AutoFade.LoadLevel((int)SceneIndexes.DRIFTKHANA_TRACK_5, 0.9f, 1f, Color.white);
        }
	}
    #endregion Scene Change
}

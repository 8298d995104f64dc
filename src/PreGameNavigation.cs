/*
 * Switches between the pre-game and leaderboard views through a camera mover and loads other
 * scenes, using a UIStateCache flag so that a replay started from the leaderboard returns to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreGameNavigation : MonoBehaviour
{
	private PreGameCameraMover cameraMover;

	private void Start()
	{
		this.cameraMover = GameObject.Find("PreGameScreens/Camera").GetComponent<PreGameCameraMover>();
		// GoToLeaderboard sets this flag and GoToPreGame clears it, so after LoadReplay reloads
		// this scene the leaderboard is shown again.
		if (UIStateCache.ReturnToPregameLeaderboardsAfterReplay)
		{
			this.GoToLeaderboard();
		}
	}

	public void GoToOverworld(bool isBackButton = false)
	{
		VibrationSingleton.instance.ClearVibration();
		PreGameScreen.NotifyExitingEvent();
		if (UIStateCache.SpawnInMainMenuEventList)
		{
			// The cached flag decides which scene is loaded; both loads use the same fade.
			AutoFade.LoadLevel(3, 0.9f, 1f, Color.white);
		}
		else
		{
			AutoFade.LoadLevel(5, 0.9f, 1f, Color.white);
		}
	}

	public void GoToLeaderboard()
	{
		UIStateCache.ReturnToPregameLeaderboardsAfterReplay = true;
		VibrationSingleton.instance.ClearVibration();
		this.cameraMover.MoveToLeaderboard();
		LeaderboardScreenUpdater.Instance().OnEnterScreen();
	}

	public void GoToLeaderboardPostGame()
	{
		this.GoToLeaderboard();
	}

	public void GoToPreGame()
	{
		UIStateCache.ReturnToPregameLeaderboardsAfterReplay = false;
		this.cameraMover.MoveToPreGame();
	}

	public void LoadReplay()
	{
		GameStates.SetState(GameStates.CURRENT_STATE.REPLAY);
		Time.timeScale = 1f;
		AutoFade.LoadLevel(SceneManager.GetActiveScene().buildIndex, 0.01f, 1f, Color.white);
	}
}

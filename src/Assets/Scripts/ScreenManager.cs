/*
 * Shows and hides the level's screens to match the global game state. The constructor finds the
 * pregame screen, countdown overlay, in-game HUD and main-camera blur by name, and turns on night
 * mode when a TheDarkKnightManager object exists. LevelManager calls Update every frame, and
 * Update reapplies the settings for the current state. The HUD shows only while running, the
 * countdown overlay only during countdown, and car audio is muted in every state except running.
 * In night events, the pregame lights and car headlights switch between the menu setup and the
 * driving setup.
 */
using UnityEngine;

public class ScreenManager
{
	#region Member Functions

	public ScreenManager()
	{
		pregameScreen = GameObject.Find("PreGame").GetComponent<PreGameScreen>();
		countDownScreen = GameObject.Find("CountdownOverlay").GetComponent<CountdownTimer>();
		gameobjectInGameHUD = GameObject.Find("InGameOverlay");

		// Night Init
		if (GameObject.Find("TheDarkKnightManager") != null)
		{
			// This object exists only in night-event scenes, and whether it was found is what sets
			// isNightEvent below.
			theDarkKnightManager = GameObject.Find("TheDarkKnightManager").GetComponent<TheDarkKnightManager>();
		}
		// Requires a camera tagged MainCamera that carries a BlurOptimized component.
		cameraBlur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();

		if(theDarkKnightManager == null)
		{
			isNightEvent = false;
		}
		else
		{
			isNightEvent = true;
		}
	}

	public void OnGameOver()
	{
		pregameScreen.OnGameOver();
	}

	public void Update()
	{
        // Each branch runs on every frame while its state holds, so these calls repeat each frame
        // rather than happening once on entry.
        if (GameStates.currentState == GameStates.CURRENT_STATE.PREGAME)
        {
            gameobjectInGameHUD.SetActive(false);
            pregameScreen.ToggleNavigation(true);
            // Reaches the player through GameEntryPoint.levelManager, which must be set before the
            // first Update.
            GameEntryPoint.levelManager.playerManager.MuteAllAudioSources();

            countDownScreen.Toggle(false);

            // Night Init
            if (isNightEvent)
            {
                theDarkKnightManager.ToggleLights(true);
                theDarkKnightManager.TogglePlayerHeadlights(false);
            }
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.COUNTDOWN)
        {
            gameobjectInGameHUD.SetActive(false);
            //present the countdown screen

            if (pregameScreen != null)
                pregameScreen.ToggleNavigation(false);

            countDownScreen.Toggle(true);
            GameEntryPoint.levelManager.playerManager.MuteAllAudioSources();
            // Night Init
            if (isNightEvent)
            {
                theDarkKnightManager.ToggleLights(false);
                theDarkKnightManager.TogglePlayerHeadlights(true);
            }
        }

        else if (GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
        {
            // Enable tire screeches
            GameEntryPoint.levelManager.playerManager.UnMuteAllAudioSources();
            gameobjectInGameHUD.SetActive(true);

            if (pregameScreen != null)
                pregameScreen.ToggleNavigation(false);

            countDownScreen.Toggle(false);
            // The blur is switched off here, on running frames, and nothing in this class turns it
            // back on.
            cameraBlur.enabled = false;

            if (isNightEvent)
            {
                theDarkKnightManager.ToggleLights(false);
                theDarkKnightManager.TogglePlayerHeadlights(true);
            }
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.PAUSED)
        {
            // Paused changes only audio and the HUD; the pregame screen, countdown and lights stay
            // as they were.
            GameEntryPoint.levelManager.playerManager.MuteAllAudioSources();
            gameobjectInGameHUD.SetActive(false);
        }
        else if(GameStates.currentState == GameStates.CURRENT_STATE.GAME_OVER)
        {
            GameEntryPoint.levelManager.playerManager.MuteAllAudioSources();
            gameobjectInGameHUD.SetActive(false);

            // Night Init
            if (isNightEvent)
            {
                theDarkKnightManager.ToggleLights(true);
                theDarkKnightManager.TogglePlayerHeadlights(false);
            }
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.REPLAY)
        {
            GameEntryPoint.levelManager.playerManager.MuteAllAudioSources();
            gameobjectInGameHUD.SetActive(false);

            if (pregameScreen != null)
                pregameScreen.ToggleNavigation(false);

            countDownScreen.Toggle(false);
            // Night Init
            if (isNightEvent)
            {
                theDarkKnightManager.ToggleLights(false);
                theDarkKnightManager.TogglePlayerHeadlights(true);
            }
        }
    }

	public bool IsNightEvent()
	{
		return isNightEvent;
	}

	#endregion

	#region Member Variables

	public PreGameScreen pregameScreen;

	private CountdownTimer countDownScreen;
	private GameObject gameobjectInGameHUD;

	private bool isNightEvent;

	private TheDarkKnightManager theDarkKnightManager;

	private UnityStandardAssets.ImageEffects.BlurOptimized cameraBlur;

	#endregion
}

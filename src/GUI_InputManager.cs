/*
 * Polls player 0's pause and restart input once per frame. Escape or the Start button toggles the
 * pause overlay only in the RUNNING and PAUSED states; the other states ignore it. The Restart
 * button restores normal time, unpauses vibration, flags that the event scene is being reloaded,
 * tells the replay manager the event ended, and then fades back into the active scene.
 */
using UnityEngine;

public class GUI_InputManager
{
    // Update is called once per frame
    public void Update()
    {
        // Go Back [Esc]
        if((Input.GetKeyDown(KeyCode.Escape)) || (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Start")))
        {
            if(GameStates.currentState == GameStates.CURRENT_STATE.PREGAME)
            {
            }
            else if(GameStates.currentState == GameStates.CURRENT_STATE.COUNTDOWN)
            {
            }

            else if (GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
            {
                GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().Toggle();
            }
            else if (GameStates.currentState == GameStates.CURRENT_STATE.PAUSED)
            {
                GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().Toggle();
            }
            else if (GameStates.currentState == GameStates.CURRENT_STATE.GAME_OVER)
            {
            }
        }

        if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Restart"))
        {
            // Time scale is static in Unity and survives a scene load, so it is reset to 1 before
            // the reload starts.
            Time.timeScale = 1;
            VibrationSingleton.instance.UnPause();
            PreGameScreen.IsReloadingEventScene = true;
            ReplayManager.Instance().NotifyEventEnded(false);

            AutoFade.LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, 0.1f, 1f, Color.white);
        }
    }
}

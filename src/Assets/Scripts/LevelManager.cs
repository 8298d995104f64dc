/*
 * Runs one level's per-frame loop according to the global game state. The constructor spawns the
 * player car through PlayerManager, creates GUI input and the score HUD, and puts the game into
 * PREGAME unless a replay is playing. Update then sends each frame only to the sub-managers the
 * current state allows. GameOver runs the end-of-level notifications once. The screen and points
 * managers are not created here, so they must be assigned before Update or GameOver runs.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class LevelManager
{
    #region Member Variables

    public PlayerManager playerManager;
    public ScoreHUD scoreHUD;
    public PointsManager pointsManager;

    private GUI_InputManager guiInputManager;

    public ScreenManager screenManager;
    public Leaderboard leaderboardEnum;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt totalLaps;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentLap;

    public bool ignoreDriftPoints;

    #endregion

    #region Member Functions

    public LevelManager()
    {
        playerManager = new PlayerManager();
        // Relies on PlayerManager's constructor having already spawned a car into PlayerObject.
        playerManager.PlayerObject.AddComponent<FallingOutOfLevel>();
        guiInputManager = new GUI_InputManager();
        scoreHUD = new ScoreHUD();
        if (GameStates.currentState != GameStates.CURRENT_STATE.REPLAY)
        {
            GameStates.SetState(GameStates.CURRENT_STATE.PREGAME);
        }
        // Saved leaderboard choice, cast from an int; it is 0 when nothing has been saved.
        leaderboardEnum = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
    }

    public virtual void Update()
    {
        // Before the start, UpdatePaused holds the car kinematic while the pregame and countdown
        // screens update.
        if (GameStates.currentState == GameStates.CURRENT_STATE.PREGAME || GameStates.currentState == GameStates.CURRENT_STATE.COUNTDOWN)
        {
            screenManager.Update();
            playerManager.UpdatePaused();
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
        {
            // NOT PAUSED
            playerManager.Update();
            scoreHUD.Update();

            // With ignoreDriftPoints set, the points manager is skipped for every running frame.
            if (!ignoreDriftPoints)
            {
                pointsManager.Update();
            }
            screenManager.Update();
            guiInputManager.Update();
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.PAUSED)
        {
            guiInputManager.Update();
            screenManager.Update();
        }
        else if(GameStates.currentState == GameStates.CURRENT_STATE.GAME_OVER)
        {
            screenManager.Update();
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.REPLAY)
        {
            screenManager.Update();
        }
    }

    public virtual void GameOver(bool finishedEvent = false)
    {
        // Once GAME_OVER is set, repeated calls do nothing, so the notifications below fire a
        // single time.
        if (GameStates.currentState != GameStates.CURRENT_STATE.GAME_OVER)
        {
            EventChallengeManager.Instance().NotifyEventEnded(finishedEvent);
            GameStates.SetState(GameStates.CURRENT_STATE.GAME_OVER);
            pointsManager.onGameOver();
            screenManager.OnGameOver();
            // The replay manager is told the event ended with true, whatever value finishedEvent
            // had.
            ReplayManager.Instance().NotifyEventEnded(true);
        }
    }
    #endregion
}

/*
 * Holds one global game state. currentState starts as PREGAME, the enum's default value, until
 * SetState replaces it.
 */
using UnityEngine;

public class GameStates
{
    public enum CURRENT_STATE
    {
        PREGAME,
        COUNTDOWN,
        RUNNING,
        PAUSED,
        GAME_OVER,
		REPLAY,
		LOADING,
    }
	
    public static GameStates.CURRENT_STATE currentState = new GameStates.CURRENT_STATE();

    public static void SetState(GameStates.CURRENT_STATE newState)
    {
        currentState = newState;
    }
}

using UnityEngine;

public class LevelTypeStates
{
    #region Enums

    public enum CURRENT_STATE
    {
        DRIFT,
        FREESTYLE,
        TUTORIAL,
        NIGHT_EVENT = 5,      // the stored game mode indexes LevelData.Modes
        DRIFT_MOUNTAIN = 2,   // (same value as TUTORIAL); CHALLENGE follows as 3
        CHALLENGE
    }
    #endregion

    #region Member Variables

    public static CURRENT_STATE currentState;

    #endregion

    #region Member Functions

    public static void SetState(CURRENT_STATE newState)
    {
        currentState = newState;
    }

    #endregion
}

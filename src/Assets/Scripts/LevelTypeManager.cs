using UnityEngine;

public class LevelTypeStates
{
    #region Enums

    public enum CURRENT_STATE
    {
        DRIFT,
        FREESTYLE,
        TUTORIAL,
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

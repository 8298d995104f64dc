using UnityEngine;

public class LevelTypeStates
{
    #region Enums

    /// <summary>
    /// Members take their ints by position (DRIFT 0 through NIGHT_EVENT 5), so inserting or
    /// reordering shifts every later stored value.
    /// </summary>
    public enum CURRENT_STATE
    {
        DRIFT,
        FREESTYLE,
        DRIFT_MOUNTAIN,   // as the stored game mode, each indexes LevelData.Modes (Mountain 2, Tutorial 3, NightEvent 5)
        TUTORIAL,
        CHALLENGE,
        NIGHT_EVENT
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

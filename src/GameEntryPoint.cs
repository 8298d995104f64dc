/*
 * Chooses the level manager from the stored game-mode integer and updates it every frame. Start
 * reads that integer, turns it into a mode name through LevelData.Modes, builds a
 * DriftLevelManager or GymkhanaLevelManager with the matching flags, and sets LevelTypeStates to
 * the matching state. Per-mode play stats, and the total-levels stat, are incremented only when a
 * replay is not being played back. The static levelManager is shared with other code, and the
 * level managers themselves reach the score HUD through it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameEntryPoint : MonoBehaviour
{
    /// <summary>
    /// Static, so other classes can reach the current manager. Start assigns it and OnDestroy
    /// clears it.
    /// </summary>
    public static LevelManager levelManager;

    // Use this for initialization
    void Start ()
    {
        // The value -1 is checked first, before the integer is used as an index into
        // LevelData.Modes.
        if (SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE, 0) == -1)
        {
            print ("---------------------Tutorial Level---------------------");
            Debug.Log("tutorialLevel");
            LevelTypeStates.SetState (LevelTypeStates.CURRENT_STATE.TUTORIAL);
        }
        else
        {
	        // The level initializers write this key from LevelTypeStates values, and here the same
	        // integer indexes the Modes array, so the order of those enum values and of the array
	        // have to line up.
	        string mode = LevelData.Modes[SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE, 0)];

	        if (mode == "Drift")
	        {
				print ("---------------------Drift Level---------------------");
				levelManager = new DriftLevelManager(false);
				LevelTypeStates.SetState (LevelTypeStates.CURRENT_STATE.DRIFT);

                // A replay plays a level back rather than playing it, so play counts are skipped
                // during playback.
                if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback)
                {
                    Platform.Get().IncrementStat(GameStatNames.DriftTracksPlayed, 1);
                }
	        }
			else if (mode == "Gymkhana")
			{
				print ("---------------------Driftkhana Level---------------------");
				levelManager = new GymkhanaLevelManager(false, false);
				LevelTypeStates.SetState (LevelTypeStates.CURRENT_STATE.FREESTYLE);

                if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback)
                {
                    Platform.Get().IncrementStat(GameStatNames.DriftkhanasPlayed, 1);
                }
            }
			else if (mode == "Mountain")
			{
				print ("---------------------Mountain Drift Level---------------------");
				// The mountain branch and the night event branch both build the one-lap form of
				// DriftLevelManager.
				levelManager = new DriftLevelManager(true);
				LevelTypeStates.SetState (LevelTypeStates.CURRENT_STATE.DRIFT);

                if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback)
                {
                    Platform.Get().IncrementStat(GameStatNames.MtnLevelsPlayed, 1);
                }
            }
			else if (mode == "Tutorial")
			{
				print ("---------------------Tutorial Level---------------------");
				levelManager = new GymkhanaLevelManager(true, false);
				LevelTypeStates.SetState (LevelTypeStates.CURRENT_STATE.TUTORIAL);
			}
			else if (mode == "TutorialNoDriftPoints")
			{
				print ("---------------------Tutorial Level - No Drift Points---------------------");
				levelManager = new GymkhanaLevelManager(true, true);
				LevelTypeStates.SetState (LevelTypeStates.CURRENT_STATE.TUTORIAL);
			}
            else if (mode == "NightEvent")
            {
                print("---------------------Night Event---------------------");
                levelManager = new DriftLevelManager(true);
                LevelTypeStates.SetState(LevelTypeStates.CURRENT_STATE.DRIFT);
            }
            else
	        {
		        Debug.Log("MODE NOT FOUND");
	        }
        }

        // This counter is checked after the mode branches, so it applies to every mode, including
        // the tutorials, unless a replay is being played back.
        if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback)
        {
            Platform.Get().IncrementStat(GameStatNames.TotalLevelsPlayed, 1);
        }
    }
	
    // Update is called once per frame
    void Update()
    {
        // Forwards Unity's per-frame Update to whichever manager Start created.
        levelManager.Update();
    }

    void OnDestroy()
    {
        // Cleared so that the static field does not keep this scene's manager alive after the
        // scene unloads.
        levelManager = null;
    }
}

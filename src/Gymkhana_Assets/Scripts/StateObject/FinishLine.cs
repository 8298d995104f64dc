/*
 * Handles a car crossing the finish trigger. It either ends the race, or advances the lap counter
 * when the DirectionChecker reports all waypoints passed. Mountain drift tracks end on any
 * crossing.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour
{
    public bool isMountainDriftTrack;
    private DirectionChecker directionChecker;

    // Use this for initialization
    private void Start()
	{           
		directionChecker = GameObject.Find("Waypoints").GetComponent<DirectionChecker>();
     }

    private void OnTriggerEnter(Collider other)
    {
        // The mode name is looked up from the saved mode index on every trigger entry, including
        // non-car colliders.
        string gameMode =
            LevelData.Modes[SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE)];
		
        if (other.CompareTag("Car"))
		{
            // && binds tighter than ||, so isMountainDriftTrack alone ends the game. Example: lap
            // 3 of 3 with all waypoints passed ends it; lap 2 of 3 with all passed moves to lap 3.
            if (GameEntryPoint.levelManager.currentLap ==
                GameEntryPoint.levelManager.totalLaps &&
                    directionChecker.areAllWaypointsPassed() ||
                        isMountainDriftTrack)
            {
                GameEntryPoint.levelManager.GameOver(true);
            }
            else if (directionChecker.areAllWaypointsPassed())
            {
                GameEntryPoint.levelManager.currentLap += 1;
                directionChecker.NewLap();
                print("Lap " + GameEntryPoint.levelManager.currentLap +
                "/" + GameEntryPoint.levelManager.totalLaps);
			}
            else if (gameMode == "Mountain" && directionChecker.areSomeWaypointsPassed())
            {
                GameEntryPoint.levelManager.GameOver(true);
            }
            else
            {
                Debug.Log("First faux lap");
            }
		}
	}
}

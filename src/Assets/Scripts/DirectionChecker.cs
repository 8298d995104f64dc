using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Tracks the player's progress along the "Waypoint"-tagged objects and switches between the
/// direction states whenever the closest waypoint changes.
/// </summary>
public class DirectionChecker : MonoBehaviour
{

    public enum STATE
    {
        CORRECT_DIRECTION,
        RECOVERING,
        WRONG_DIRECTION,
        BEHIND_FINISH_LINE
    }

    // public variables
    public static STATE state;
    /// <summary>
    /// Static, and reset to false in Start. When true, Update skips the per-state handlers and the
    /// timer, and the timer is never shown. The closest waypoint is still tracked and the state can
    /// still change.
    /// </summary>
    public static bool isDirectionCheckerDisabledInReplay = false;

    // private variables
    private List<Waypoint> waypoints;
    private int closestWaypointIndex;
    private int previousClosestWaypointIndex;
    /// <summary>
    /// Index the player must get back to before the state returns to CORRECT_DIRECTION.
    /// </summary>
    private int lastCorrectWaypoint;

    WrongDirectionTimer wrongDirectionTimer;

    private List<ClippingPoint> bonusGameObjects;

    void Start()
    {
        closestWaypointIndex = previousClosestWaypointIndex = 0;
        lastCorrectWaypoint = 0;
        state = STATE.CORRECT_DIRECTION;
        InitWaypoints();
        isDirectionCheckerDisabledInReplay = false;

        wrongDirectionTimer = new WrongDirectionTimer();
    }

    void FindBonusGameObjects()
    {
    }

    void ToggleBonusGameObjects(bool isOn)
    {
    }

    /*
     * Loads all gameobjects with the tag of waypoint into a list in sorted order of increasing names. 
     * set name of waypoints to index so we can order them easily
     */
    void InitWaypoints()
    {
        waypoints = new List<Waypoint>();

        // Sorted by name as strings, so names must sort in track order. "Waypoint10" sorts before
        // "Waypoint2" unless the names are zero-padded.
        GameObject[] waypointGameObjects = GameObject.FindGameObjectsWithTag("Waypoint")
            .OrderBy(go => go.name).ToArray();

        foreach (GameObject waypointGameObject in waypointGameObjects)
        {
            waypoints.Add(new Waypoint(waypointGameObject.transform, false));
        }

        // set first waypoint as initially passed
        waypoints[closestWaypointIndex].isPassed = true;
    }

    void Update()
    {
        // Runs even in replay, so state can still change there.
        FindClosestWaypoint();
        if (!isDirectionCheckerDisabledInReplay)
        {
            //this updates state based on closest waypoint
            switch (state)
            {
                case STATE.CORRECT_DIRECTION:
                    UpdateCorrectDirection();
                    break;
                case STATE.RECOVERING:
                    UpdateRecovering();
                    break;
                case STATE.WRONG_DIRECTION:
                    UpdateWrongDirection();
                    break;
                case STATE.BEHIND_FINISH_LINE:
                    UpdateBehindFinishLine();
                    break;
                default:
                    //should never get here, this means state var is invalid
                    break;
            }

            wrongDirectionTimer.Update();
        }

    }

    /*
     * On each frame, while in the CORRECT_DIRECTION state
     * 
     * Make sure the colliders for the bonus objects on the track are enabled
     */
    void UpdateCorrectDirection()
    {
        ToggleBonusGameObjects(true);
    }

    /*
     * On each frame, while in the RECOVERING state
     *
     * Make sure the colliders for the bonus objects on the track are disabled
     */
    void UpdateRecovering()
    {
        ToggleBonusGameObjects(false);
    }

    /*
     * On each frame, while in the WRONG_DIRECTION state
     * 
     * Make sure the colliders for the bonus objects on the track are disabled
     */
    void UpdateWrongDirection()
    {
        ToggleBonusGameObjects(false);
    }

    /*
     * On each frame, while in the BEHIND_FINISH_LINE state
     * 
     * Make sure the colliders for the bonus objects on the track are disabled
     */
    void UpdateBehindFinishLine()
    {
        ToggleBonusGameObjects(false);
    }


    /*
     * Returns true when the closest waypoint index went down, except when wrapping
     * from the last waypoint back to the 0th one.
     */

    bool isGoingBackwards()
    {
        if (closestWaypointIndex < previousClosestWaypointIndex)
        {
            if (closestWaypointIndex != 0 || previousClosestWaypointIndex != (waypoints.Count - 1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moving from waypoint 0 to the last one means the finish line was crossed in reverse. Callers
    /// set BEHIND_FINISH_LINE after this returns true, so that state is the one kept.
    /// </summary>
    bool isBehindFinishLine()
    {
        if (closestWaypointIndex == (waypoints.Count - 1) && previousClosestWaypointIndex == 0)
        {
            state = STATE.WRONG_DIRECTION;
            print("BEHIND DA FINISH LINE!!");
            return true;
        }
        return false;
    }

    /*
     * Used in the recovery state, we need to constantly check if the player is going backwards as
     * they are recovering.
     */
    void CheckBackwardsInRecovery()
    {
        if (closestWaypointIndex < previousClosestWaypointIndex)
        {
            state = STATE.WRONG_DIRECTION;
        }
    }

    /*
     * Find the waypoint closest to the player and call ValidateClosestWaypoint to validate closest waypoint
     */
    void FindClosestWaypoint()
    {

        int closestIndex = ClosestWaypoint();
        // Validation runs only on a change, so afterwards the previous index always differs from
        // the current one.
        if (closestIndex != closestWaypointIndex)
        {
            ValidateClosestWaypoint(closestIndex);
        }
    }

    /*
     * Find the waypoint that has the shortest distance to the player.
     */
    int ClosestWaypoint()
    {
        int closestIndex = 0;
        float closestDistance = 0.0f;

        for (int i = 0; i < waypoints.Count; i++)
        {
            // Call the distance function with 2 parameters, each being a Vector3
            float distance = Vector3.Distance(waypoints[i].currentTransform.position, GameEntryPoint.levelManager.playerManager.PlayerObject.transform.position);

            // If the distance is less than the shortest, update the closest index
            if (distance < closestDistance || i == 0)
            {
                closestIndex = i;
                closestDistance = distance;
            }
        }

        return closestIndex;
    }

    /*
     * This function validates if the closest waypoint should be the new closest waypoint.
     * This function relies on the current States since what is valid or not is different between
     * states.
    */
    void ValidateClosestWaypoint(int closestIndex)
    {
        // Shift the indices before anything else, because every check below compares the new index
        // with the previous one.
        previousClosestWaypointIndex = closestWaypointIndex;
        closestWaypointIndex = closestIndex;

        switch (state)
        {
            case STATE.CORRECT_DIRECTION:
                if (isBehindFinishLine())
                {
                    // Remember where the player left the correct direction. Reaching this index
                    // again restores CORRECT_DIRECTION.
                    lastCorrectWaypoint = previousClosestWaypointIndex;
                    if (!isDirectionCheckerDisabledInReplay)
                    {
                        wrongDirectionTimer.Show();
                    }
                    state = STATE.BEHIND_FINISH_LINE;
                }
                else if (isGoingBackwards())
                {
                    lastCorrectWaypoint = previousClosestWaypointIndex;
                    state = STATE.WRONG_DIRECTION;
                    if (!isDirectionCheckerDisabledInReplay)
                    {
                        wrongDirectionTimer.Show();
                    }
                }
                else if (!waypoints[closestWaypointIndex].isPassed)
                {
                    waypoints[closestWaypointIndex].isPassed = true;
                    wrongDirectionTimer.Hide();
                }
                else
                {
                    print("Warning: Passed an already passed waypoint");
                }
                break;
            case STATE.RECOVERING:
                if (isGoingBackwards())
                {
                    state = STATE.WRONG_DIRECTION;
                    if (!isDirectionCheckerDisabledInReplay)
                    {
                        wrongDirectionTimer.Show();
                    }
                }
                else if (closestWaypointIndex == lastCorrectWaypoint)
                {
                    state = STATE.CORRECT_DIRECTION;
                    wrongDirectionTimer.Hide();
                }
                break;
            case STATE.WRONG_DIRECTION:

                if (isBehindFinishLine())
                {
                    lastCorrectWaypoint = previousClosestWaypointIndex;
                    if (!isDirectionCheckerDisabledInReplay)
                    {
                        wrongDirectionTimer.Show();
                    }
                    state = STATE.BEHIND_FINISH_LINE;
                }
                else if (closestWaypointIndex == lastCorrectWaypoint)
                {
                    state = STATE.CORRECT_DIRECTION;
                    wrongDirectionTimer.Hide();
                }
                else if (closestWaypointIndex > previousClosestWaypointIndex)
                {
                    state = STATE.RECOVERING;
                    wrongDirectionTimer.Hide();
                }
                break;
            case STATE.BEHIND_FINISH_LINE:
                if (closestWaypointIndex == lastCorrectWaypoint)
                {
                    state = STATE.CORRECT_DIRECTION;
                    wrongDirectionTimer.Hide();
                }
                break;
            default:
                //should never get here, this means state var is invalid
                break;
        }
    }

    /*
     * Returns true if all waypoints are passed, reason why they might not be passed would be that the player
     * cut too many corners
     */
    public bool areAllWaypointsPassed()
    {

        foreach (Waypoint waypoint in waypoints)
        {
            if (!waypoint.isPassed)
            {
                return false;
            }
        }

        return true;
    }

    /*
    * Returns true if at least one waypoints is passed
    */
    public bool areSomeWaypointsPassed()
    {
        foreach (Waypoint waypoint in waypoints)
        {
            if (waypoint.isPassed)
            {
                return true;
            }
        }
        return false;
    }


    public void NewLap()
    {
        print("new lap");
        ResetWaypoints();
    }

    /// <summary>
    /// Mirrors Start, including marking waypoint 0 as passed.
    /// </summary>
    void ResetWaypoints()
    {
        closestWaypointIndex = previousClosestWaypointIndex = 0;
        lastCorrectWaypoint = 0;

        foreach (Waypoint waypoint in waypoints)
        {
            waypoint.isPassed = false;
        }

        waypoints[closestWaypointIndex].isPassed = true;
        state = STATE.CORRECT_DIRECTION;
    }

    /*
     * Will return true if the player is travelling in the correct direction
     */
    public bool isPlayerTravellingInCorrectDirection()
    {
        return state == STATE.CORRECT_DIRECTION;
    }


    void OnDisable()
    {
        state = STATE.CORRECT_DIRECTION;
    }


}

/*
 * Button handlers for the leaderboard and challenge panels; each one passes the request to the
 * CameraMover on the object named Camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeaderboardMenuNavigation : MonoBehaviour
{
    CameraMover cameraMover;
    void Start()
    {
        cameraMover = GameObject.Find("Camera").GetComponent<CameraMover>();
    }

    public void GoToMainMenu()
    {
        cameraMover.MoveToMainMenu();
    }
    public void GoToChallenges()
    {
        cameraMover.MoveToChallenges();
    }
    public void GoToLeaderboards()
    {
        // Set before moving so that a replay started from here returns to this panel;
        // OnEnterScreen runs even if the camera refused the move.
        UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay = true;
        cameraMover.MoveToLeaderboards();
        LeaderboardScreenUpdater.Instance().OnEnterScreen();
    }
    public void GoToSelectEvent()
    {
        cameraMover.MoveToSelectEvent();
    }
    public void GoToSelectCar()
    {
        cameraMover.MoveToSelectCar();
    }
}

/*
 * Top-level menu handlers: each GoTo method asks CameraMover for a panel and records that the
 * player has left the top menu. While IsInTopMainMenu is true, Update polls the main-menu cheats;
 * CameraMover sets the flag back when returning to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuNavigation : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives this component across scene loads; it is set false even when the
    /// camera ignores a request because it is already moving.
    /// </summary>
    public static bool IsInTopMainMenu = true;

    CameraMover cameraMover;
    void Start() {
        UnityEngine.Cursor.visible = false;
        cameraMover = GameObject.Find("Camera").GetComponent<CameraMover>();

        CheatManager.ResetMainMenuCheats();

        // If we replayed from the Leaderboards Menu and want to return
        if (UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay)
        {
            // Needs cameraMover, assigned above. It leaves the replay flag true, so the
            // leaderboards reopen after each replay until another panel clears the flag.
            GoToLeaderboards();
        }
    }

    void Update ()
	{
        if (IsInTopMainMenu)
        {
            CheatManager.UpdateMainMenuCheats();
        }
    }

    public void GoToOverworld()
    {
        AutoFade.LoadLevel(5, 0.9f, 1f, Color.white);
    }
    public void GoToLeaderboards()
    {
        UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay = true;
        cameraMover.MoveToLeaderboards();
        LeaderboardScreenUpdater.Instance().OnEnterScreen();
        IsInTopMainMenu = false;
    }
    public void GoToSelectEvent()
    {
        cameraMover.MoveToSelectEvent();
        IsInTopMainMenu = false;
    }
    public void GoToGarage()
    {
        cameraMover.MoveToSelectCar();
        IsInTopMainMenu = false;
    }
    public void GoToSettings()
    {
        cameraMover.MoveToSettings();
        IsInTopMainMenu = false;
    }
    public void GoToControls()
    {
        cameraMover.MoveToControls();
        IsInTopMainMenu = false;
    }
    public void GoToCredits()
    {
        cameraMover.MoveToCredits();
        IsInTopMainMenu = false;
    }
    public void GoToExtras()
    {
        cameraMover.MoveToExtras();
        IsInTopMainMenu = false;
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}

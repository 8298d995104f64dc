/*
 * Returns the camera to the main-menu panel through the CameraMover found on the object named
 * Camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsMenuNavigation : MonoBehaviour
{
    CameraMover cameraMover;
    private void Start()
    {
        cameraMover = GameObject.Find("Camera").GetComponent<CameraMover>();
    }

    public void GoToMainMenu()
    {
        cameraMover.MoveToMainMenu();
    }
}

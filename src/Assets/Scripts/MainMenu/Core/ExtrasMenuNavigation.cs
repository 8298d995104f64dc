/*
 * Sends the camera back to the main-menu panel through the CameraMover looked up in Awake.
 */
using UnityEngine;

public class ExtrasMenuNavigation : MonoBehaviour 
{
    CameraMover cameraMover;
	void Awake()
	{
        cameraMover = GameObject.Find("Camera").GetComponent<CameraMover>();
    }

    public void GoToMainMenu()
    {
        cameraMover.MoveToMainMenu();
    }
}

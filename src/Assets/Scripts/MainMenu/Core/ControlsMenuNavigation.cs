/*
 * Button handlers on the controls panels that pass each choice to the CameraMover on the object
 * named Camera; Start also hides the mouse cursor.
 */
using UnityEngine;

public class ControlsMenuNavigation : MonoBehaviour
{
    CameraMover cameraMover;

    void Start()
    {
		Cursor.visible = false;
        cameraMover = GameObject.Find("Camera").GetComponent<CameraMover>();
    }

    public void GoToSettings()
    {
        // A button can fire before this component's Start has run, so each handler calls Start
        // itself while the reference is missing, which also hides the cursor again.
        if (cameraMover == null)
        {
            Start();
        }

        cameraMover.MoveToSettings();
    }
    public void GoToControls()
    {
        if (cameraMover == null)
        {
            Start();
        }

        cameraMover.MoveToControls();
    }

    // REBINDING
    public void GoToViewControls()
    {
        if (cameraMover == null)
        {
            Start();
        }

        cameraMover.MoveToViewControls();
    }

    public void GoToKeyboardControls() {
        if (cameraMover == null)
        {
            Start();
        }

        cameraMover.MoveToKeyboardControls();
    }
    public void GoToXboxController() {
        if (cameraMover == null)
        {
            Start();
        }

        cameraMover.MoveToXboxControls();
    }

    public void GoToPS4Controller()
    {
        if (cameraMover == null)
        {
            Start();
        }

        cameraMover.MoveToPS4Controls();
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}

/*
 * Settings panel handlers: most move the camera to a sub-panel or back to the main menu through
 * CameraMover, and the rest load other scenes with AutoFade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsMenuNavigation : MonoBehaviour
{
    CameraMover cameraMover;

    void Awake()
    {
        cameraMover = GameObject.Find("Camera").GetComponent<CameraMover>();
    }

    public void GoToOverworld()
    {
        AutoFade.LoadLevel(5, 0.9f, 1f, Color.white);
    }
    public void Save()
    {
        cameraMover.MoveToMainMenu();
    }
    public void GoToControls()
    {
        cameraMover.MoveToControls();
    }
	public void GoToAudio()
	{
		cameraMover.MoveToAudio();
	}
	public void GoToGraphics()
	{
		cameraMover.MoveToGraphics();
	}
	/// <summary>
	/// This handler commits settings with SaveGame.Save and shows a message before returning; Save
	/// above only moves the camera.
	/// </summary>
	public void Cancel()
    {
		SaveGame.Save();
		GameMessageDisplay.AddMessage("Saving Settings...");
        cameraMover.MoveToMainMenu();
    }
    public void GoToResetProgress()
	{
		cameraMover.MoveToResetProgress();
	}

    // GDPR
    public void GoToGDPR()
    {
		print("---------------------displaying GDPR---------------------");
        AutoFade.LoadLevel(39, 0, 0, Color.white);
    }
}

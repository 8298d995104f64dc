/*
 * Moves the main-menu camera between panel positions and hands controller focus to each panel's
 * first button. Awake looks up one CameraTarget transform per panel by its hierarchy path. Each
 * MoveTo method claims a single busy flag through IsCoroutineRunning, selects the panel's first UI
 * object and starts MoveCamera, which glides the camera with NavigateTo and clears the flag at the
 * end. A request made while a move is running is dropped, not queued. Only the x and z of a target
 * are used, so the camera's height never changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

public class CameraMover : MonoBehaviour 
{

	/// <summary>
	/// Busy flag shared by every MoveTo method; it is true from the moment a move is accepted until
	/// MoveCamera finishes.
	/// </summary>
	private bool isAnimating;
	private Transform SettingsTarget;
	private Transform MainMenuTarget;
	private Transform SelectEventTarget;
	private Transform SelectCarTarget;
	private Transform ChallengesTarget;
	private Transform LeaderboardTarget;
	private Transform CreditsTarget;
	private Transform ExtrasTarget;
	private Transform ControlsTarget;
	private Transform ViewControlsTarget;
	private Transform ResetProgressTarget;
	private Transform AudioSettingsTarget;
	private Transform GraphicsSettingsTarget;
	private Transform KeyboardControlsTarget;
	private Transform XboxControlsTarget;
	private Transform PS4ControlsTarget;
	private EventSystem eventSystem;

	/// <summary>
	/// Objects that receive keyboard and controller focus when the matching panel is reached;
	/// assigned in the Inspector.
	/// </summary>
	public GameObject SettingsFirstSelected;
	public GameObject MainMenuFirstSelected;
	public GameObject SelectEventFirstSelected;
	public GameObject SelectCarFirstSelected;
	public GameObject ChallengesFirstSelected;
	public GameObject LeaderboardsFirstSelected;
    public GameObject CreditsFirstSelected;
    public GameObject ExtrasFirstSelected;
	public GameObject ControlsFirstSelected;
	public GameObject ViewControlsFirstSelected;
	public GameObject ResetProgressFirstSelected;
	public GameObject AudioSettingsFirstSelected;
	public GameObject GraphicsSettingsFirstSelected;
	public GameObject KeyboardControlsFirstSelected;
	public GameObject XboxControlsFirstSelected;
	public GameObject PS4ControlsFirstSelected;

	void Awake()
	{
		// GameObject.Find returns only active objects, so every path must exist and be active when
		// Awake runs; otherwise GetComponent is called on null and throws.
		SettingsTarget = GameObject.Find("Canvas/Settings/CameraTarget").GetComponent<Transform>();
		MainMenuTarget = GameObject.Find("Canvas/MainMenu/CameraTarget").GetComponent<Transform>();
		SelectEventTarget = GameObject.Find("Canvas/SelectEvent/CameraTarget").GetComponent<Transform>();
		SelectCarTarget = GameObject.Find("Canvas/SelectCar/CameraTarget").GetComponent<Transform> ();
		ChallengesTarget = GameObject.Find ("Canvas/Challenges/CameraTarget").GetComponent<Transform> ();
		LeaderboardTarget = GameObject.Find("Canvas/Leaderboard/CameraTarget").GetComponent<Transform>();
		CreditsTarget = GameObject.Find("Canvas/Credits/CameraTarget").GetComponent<Transform>();
		ExtrasTarget = GameObject.Find("Canvas/Extras/CameraTarget").GetComponent<Transform>();
		ControlsTarget = GameObject.Find("Canvas/Controls/CameraTarget").GetComponent<Transform>();
		ResetProgressTarget = GameObject.Find("Canvas/ResetProgress/CameraTarget").GetComponent<Transform>();
		AudioSettingsTarget = GameObject.Find("Canvas/Audio/CameraTarget").GetComponent<Transform>();
		GraphicsSettingsTarget = GameObject.Find("Canvas/Graphics/CameraTarget").GetComponent<Transform>();
        KeyboardControlsTarget = null;
        PS4ControlsTarget = null;
        XboxControlsTarget = null;
        // set to false 
		GameObject.Find("Canvas/Settings/Consoles").SetActive(false);
		GameObject.Find("Canvas/Controls/PS4").SetActive(false);
		GameObject.Find("Canvas/Controls/XBone").SetActive(false);
		
        // PC STUFF
        KeyboardControlsTarget = GameObject.Find("Canvas/Controls/PC/KeyboardControls/CameraTarget").GetComponent<Transform>();
        XboxControlsTarget = GameObject.Find("Canvas/Controls/PC/XboxControls/CameraTarget").GetComponent<Transform>();
        PS4ControlsTarget = GameObject.Find("Canvas/Controls/PC/PS4Controls/CameraTarget").GetComponent<Transform>();

        ViewControlsTarget = GameObject.Find("Canvas/ViewControls/CameraTarget").GetComponent<Transform>();

        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
		isAnimating = false;
    }

    #region MoveToDefinedPoints
    // On Start
    public void StartCameraAtDefaultPosition()
    {
        // Places the camera instantly, with no animation and without touching isAnimating or the
        // focused object; CheckCameraPosition uses it to choose the starting panel.
        transform.position = new Vector3(MainMenuTarget.position.x, transform.position.y, MainMenuTarget.position.z);
    }
    public void StartCameraAtEventSelection()
    {
        transform.position = new Vector3(SelectEventTarget.position.x, transform.position.y, SelectEventTarget.position.z);
        // Unlike the default start, this also moves focus to the event list.
        eventSystem.SetSelectedGameObject(SelectEventFirstSelected);
    }

    public void MoveToChallenges()
    {
        // IsCoroutineRunning sets the busy flag as it returns false, so only the first request
        // changes focus and starts a move; calls made during a move do nothing.
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(ChallengesFirstSelected);
            StartCoroutine(MoveCamera(ChallengesTarget.position));
        }
    }
    public void MoveToLeaderboards()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(LeaderboardsFirstSelected);
            StartCoroutine(MoveCamera(LeaderboardTarget.position));
        }
    }
    public void MoveToSelectEvent()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(SelectEventFirstSelected);
            StartCoroutine(MoveCamera(SelectEventTarget.position));

            // Leaving for the event list clears the flag that sends the menu back to the
            // leaderboards after a replay; the flag is cleared only when the move is accepted.
            UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay = false;
        }
    }
    public void MoveToSelectCar()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(SelectCarFirstSelected);
            StartCoroutine(MoveCamera(SelectCarTarget.position));
        }
    }

    public void MoveToSettings()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(SettingsFirstSelected);
            StartCoroutine(MoveCamera(SettingsTarget.position));
        }

    }

    public void MoveToMainMenu() {
		if (!IsCoroutineRunning()) {
			eventSystem.SetSelectedGameObject(MainMenuFirstSelected);
			StartCoroutine(MoveCamera(MainMenuTarget.position));

			// Update global state
			MainMenuNavigation.IsInTopMainMenu = true;
			UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay = false;
		}
	}

	public void MoveToCredits()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(CreditsFirstSelected);
            StartCoroutine(MoveCamera(CreditsTarget.position));
        }
    }

    public void MoveToExtras()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(ExtrasFirstSelected);
            StartCoroutine(MoveCamera(ExtrasTarget.position));
        }
    }

    public void MoveToControls()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(ControlsFirstSelected);
            StartCoroutine(MoveCamera(ControlsTarget.position));
        }

    }

	public void MoveToResetProgress()
	{
		if (!IsCoroutineRunning())
		{
			eventSystem.SetSelectedGameObject(ResetProgressFirstSelected);
			StartCoroutine(MoveCamera(ResetProgressTarget.position));
		}

	}

	public void MoveToAudio()
	{
		if (!IsCoroutineRunning())
		{
			eventSystem.SetSelectedGameObject(AudioSettingsFirstSelected);
			StartCoroutine(MoveCamera(AudioSettingsTarget.position));
		}

	}

	public void MoveToGraphics()
	{
		if (!IsCoroutineRunning())
		{
			eventSystem.SetSelectedGameObject(GraphicsSettingsFirstSelected);
			StartCoroutine(MoveCamera(GraphicsSettingsTarget.position));
		}
	}
    
    // REBINDING
    public void MoveToViewControls()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(ViewControlsFirstSelected);
            StartCoroutine(MoveCamera(ViewControlsTarget.position));
        }
    }
    #endregion MoveToDefinedPoints

    #region Controls

	// PS4 (PLAYSTATION)
	public void MoveToPS4Controls()
	{
		if (!IsCoroutineRunning())
		{
			eventSystem.SetSelectedGameObject(PS4ControlsFirstSelected);
			StartCoroutine(MoveCamera(PS4ControlsTarget.position));
		}
	}
	
	// KEYBOARD
	public void MoveToKeyboardControls() {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(KeyboardControlsFirstSelected);
            StartCoroutine(MoveCamera(KeyboardControlsTarget.position));
        }
    }
    // XBOX
    public void MoveToXboxControls()
    {
        if (!IsCoroutineRunning())
        {
            eventSystem.SetSelectedGameObject(XboxControlsFirstSelected);
            StartCoroutine(MoveCamera(XboxControlsTarget.position));
        }
    }
    #endregion Controls

    #region Camera Movement
    /// <summary>
    /// Test-and-set on isAnimating: the first caller gets false and owns the flag until MoveCamera
    /// clears it, and every later caller gets true. Calling it without then starting MoveCamera
    /// would leave the flag set and block every later move.
    /// </summary>
    private bool IsCoroutineRunning()
    {
        if (!isAnimating)
        {
            isAnimating = true;
            return false;
        }
        return true;
    }

    IEnumerator MoveCamera(Vector3 target)
    {
        // Waiting on NavigateTo before clearing isAnimating keeps the flag set for the whole
        // glide.
        yield return StartCoroutine(NavigateTo(target));
        isAnimating = false;
    }

    /// <summary>
    /// Public and independent of isAnimating, so starting it directly bypasses the
    /// one-move-at-a-time guard.
    /// </summary>
    public IEnumerator NavigateTo(Vector3 target)
    {
        // Keep the camera's height, only move across the menu plane
        target = new Vector3(target.x, transform.position.y, target.z);
        float elapsedTime = 0f;
        float smoothTime = 0.15f;
        Vector3 velocity = Vector3.zero;
        // Runs for 0.15 s of frame time, about nine frames at 60 fps; time is added before the
        // yield, so the frame that crosses the limit still waits once before the snap below.
        while (elapsedTime < smoothTime)
        {
            // damp over a third of the move, so the camera has all but arrived when the move ends
            transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime / 3f);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // Snapping removes whatever distance SmoothDamp left, so the camera always ends exactly on
        // the target.
        transform.position = target;
    }
    #endregion Camera Movement
}

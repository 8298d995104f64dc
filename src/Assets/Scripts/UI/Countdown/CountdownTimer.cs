/*
 * Runs the pre-race countdown on a UI panel: the panel slides in from half a screen width to the
 * left, shows 3, 2, 1 with a beep each second, shows "Go!" and slides back out, and then the game
 * state is set to running. The coroutine named Overview is the entry point; it calls Init, which
 * takes the panel's current position as the on-screen target, and then waits on Countdown, which
 * chains SlideIn, the count and SlideOut.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour 
{
    public Text timerDisplay;

    /// <summary>
    /// Starting count; with 3 the loop in Countdown shows 3, 2 and 1, each for one second, before
    /// "Go!".
    /// </summary>
    private int COUNTDOWN_TIME_FROM = 3;

    private int currentCountdownTime;
    private bool IsCountdownRunning;

    public GameObject TheGameObject;
    private Vector3 InitialPosition;
    private Vector3 FinalPosition;

    private void Awake()
    {
        // Starts hidden; Toggle is the only method in this class that can make the panel active.
        TheGameObject.SetActive(false);
    }

    private void Init()
    {
        timerDisplay.text = string.Empty;

        currentCountdownTime = COUNTDOWN_TIME_FROM;
        IsCountdownRunning = false;

        // The panel's position at Init time becomes the on-screen target, so it must already be
        // back there; Countdown puts it back after sliding out.
        FinalPosition = TheGameObject.transform.position;
        // Start point is half the screen width to the left; Screen.width / 2 is integer division,
        // so a 1921-pixel-wide screen gives an offset of 960.
        InitialPosition = new Vector3(TheGameObject.transform.position.x - (Screen.width / 2), TheGameObject.transform.position.y, TheGameObject.transform.position.z);

        TheGameObject.transform.position = InitialPosition;

        TheGameObject.SetActive(false);
    }

    public IEnumerator Overview()
    {
        Init();

        if (!IsCountdownRunning)
        {
            IsCountdownRunning = true;
            yield return StartCoroutine(Countdown());
        }

        IsCountdownRunning = false;

        timerDisplay.text = string.Empty;
    }

    private IEnumerator Countdown()
    {
        yield return StartCoroutine(SlideIn());

        while (currentCountdownTime > 0)
        {
            timerDisplay.text = string.Empty + currentCountdownTime;
           
            AudioSingleton.instance.PlaySoundEffect(SFX.COUNTDOWN_BEEP);

            // The decrement comes after the wait, so each number stays up for its full second.
            yield return new WaitForSeconds(1.0f);
            currentCountdownTime--;

            yield return 0;
        }

        timerDisplay.text = "Go!";

        AudioSingleton.instance.PlaySoundEffect(SFX.COUNTDOWN_GO);

        yield return StartCoroutine(SlideOut());

        TheGameObject.SetActive(false);
        TheGameObject.transform.position = FinalPosition;   // back on screen, where the next Init takes it from

        // Racing starts only after slide-in, count and slide-out finish, about 0.8 + 3 + 0.8 = 4.6
        // s plus a few frames.
        GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);

        StartCoroutine(GameEntryPoint.levelManager.playerManager.StartInFirstGearHack());
    }

    public IEnumerator SlideIn()
    {
        var elapsedTime = 0.0f;
        var smoothTime = 0.4f;
        Vector3 velocity = Vector3.zero;

        // Runs for 0.8 s of frame time (twice smoothTime); velocity carries the speed between
        // frames, so the panel ends near the target but not necessarily exactly on it.
        while (elapsedTime < 2.0 * smoothTime)
        {            
            TheGameObject.transform.position = Vector3.SmoothDamp(TheGameObject.transform.position, FinalPosition, ref velocity, smoothTime);
         
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

    public IEnumerator SlideOut()
    {
        var elapsedTime = 0.0f;
        var smoothTime = 0.4f;
        Vector3 velocity = Vector3.zero;

        while (elapsedTime < 2.0 * smoothTime)
        {
            // Same 0.8 s easing as SlideIn, this time heading back to the off-screen start point.
            TheGameObject.transform.position = Vector3.SmoothDamp(TheGameObject.transform.position, InitialPosition, ref velocity, smoothTime);
            
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

	public void Toggle(bool value)
	{
		if (TheGameObject != null)
		{
			TheGameObject.SetActive(value);
		}
	}
}

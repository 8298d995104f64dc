/*
 * Slides a song-title panel in, scrolls the title leftward until it reaches the left panel's
 * middle, then slides the panel out. Animate is the entry point: it cancels any running sequence,
 * reruns Init to reset panel and label positions, fills the label through ParseSongDetails and
 * starts the sequence. Init relies on fixed child paths under SafeRegionScale/SongDisplay. All
 * movement uses unscaled time, so it also plays while the game is paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowSongDetails : MonoBehaviour
{
	public GameObject SongPanel;
	private Vector3 InPosition;
	private bool isAnimating;

	private Text songLabel;
	private Vector3 LabelInPosition;
	private Vector3 LabelOutPosition;
	private GameObject leftPanelObject;

	private const int TEXT_SCROLL_SPEED = 50;

	private void Awake()
	{
		Init();
		isAnimating = false;
	}

	private void Init()
	{
		// set them to the default first position
		SongPanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(-138, -44, 0 );

		songLabel = transform.Find("SafeRegionScale/SongDisplay/Mask/SongLabel").GetComponent<Text>();
		// 400 units right of the resting spot, giving (262, -44). It is the off-screen end of both
		// slides and the label's starting x.
		LabelOutPosition = new Vector3(SongPanel.GetComponent<RectTransform>().anchoredPosition.x + 400.0f,SongPanel.GetComponent<RectTransform>().anchoredPosition.y, 0);
		leftPanelObject = transform.Find("SafeRegionScale/SongDisplay/LeftPanel").gameObject;

		InPosition =  SongPanel.GetComponent<RectTransform> ().anchoredPosition;
		// The panel is parked one width right of this object until the first slide, which starts
		// from LabelOutPosition instead.
		SongPanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(GetComponent<RectTransform>().anchoredPosition.x + GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().anchoredPosition.y, 0);
		// The label starts at x 262, y 0 inside the mask.
		songLabel.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(LabelOutPosition.x, 0, LabelOutPosition.z);
	}

	public void Animate(string songDetails)
	{
		// if its already animating, stop the animation and start it again
		if( isAnimating )
		{
			// Restarting mid-run stops the old slide and scroll coroutines, and Init below snaps
			// everything back, so a new title always starts from the beginning.
			StopAllCoroutines();
		}
		else
		{
			isAnimating = true;
		}

        if (songLabel == null)
        {
            songLabel = transform.Find("SafeRegionScale/SongDisplay/Mask/SongLabel").GetComponent<Text>();
        }

        Init();
		// set the label first
        if (songLabel != null)
            songLabel.text = ParseSongDetails.GetGoodString(songDetails);

		StartCoroutine(Animation());
	}

	private IEnumerator Animation()
	{
		// begin the flicker
		StartCoroutine(ScrollTextHack());
		// set the panel active
		SongPanel.SetActive(true);
		// animate it
		yield return StartCoroutine(Move(LabelOutPosition, InPosition));
		// scroll the song name through over a duration to match the points scroll
		yield return StartCoroutine (ScrollText());
		// end the flicker
		StartCoroutine (ScrollTextHack ());
		// animate it
		yield return StartCoroutine(Move(InPosition, LabelOutPosition));
		// set the panel inactive
		SongPanel.SetActive(false);
		// Cleared only when a run finishes; a restarted run leaves it true.
		isAnimating = false;
	}

	private IEnumerator Move(Vector3 StartPosition, Vector3 EndPositon)
	{
		float time = 1.0f;
		var t = 0f;
		while (t <= 1.0f)
		{
			// Same one-second slide with a nested SmoothStep as the message panel uses.
			t += (Time.unscaledDeltaTime / time);
			SongPanel.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp (StartPosition, EndPositon, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));
			yield return 0;
		}
	}

	/// <summary>
	/// Moves the label left at 50 units/s for one second of unscaled time, about 50 units. It is
	/// started at slide-in and again at slide-out without being waited on, so it runs alongside the
	/// panel.
	/// </summary>
	private IEnumerator ScrollTextHack()
	{
		float timepassed = 0f;
		while (timepassed < 1.0f)
		{
			songLabel.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(songLabel.transform.GetComponent<RectTransform>().anchoredPosition.x - Time.unscaledDeltaTime * TEXT_SCROLL_SPEED,
				songLabel.transform.GetComponent<RectTransform>().anchoredPosition.y, 0);
			timepassed += Time.unscaledDeltaTime;
			yield return null;
		}
	}

	private IEnumerator ScrollText()
	{
		// The stop point is the left panel's centre x.
		LabelInPosition = new Vector3(leftPanelObject.transform.GetComponent<RectTransform>().anchoredPosition.x + (leftPanelObject.GetComponent<RectTransform>().rect.width / 2.0f),
			leftPanelObject.transform.GetComponent<RectTransform>().anchoredPosition.y, 0);
		// Runs while the label's x plus half its preferred width lies more than 30 units right of
		// the stop point. A gap of 500 takes about 10 s at 50 units/s, and a label already past it
		// skips the scroll.
		while((songLabel.transform.GetComponent<RectTransform>().anchoredPosition.x + songLabel.preferredWidth / 2.0f) > LabelInPosition.x + 30.0f)
		{
			songLabel.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(songLabel.transform.GetComponent<RectTransform>().anchoredPosition.x - Time.unscaledDeltaTime * TEXT_SCROLL_SPEED, 
				songLabel.transform.GetComponent<RectTransform>().anchoredPosition.y, 0);
			yield return null;
		}
	}
}

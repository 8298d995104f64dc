/*
 * Shows queued text messages one at a time on a panel that slides in from the right, stays for a
 * set time and slides out. Any code can call the static AddMessage, which only enqueues. The
 * scene's component dequeues in Update whenever no message is showing. The queue is static, so
 * messages added while no component exists wait until one runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameMessageDisplay : MonoBehaviour 
{
	public GameObject Panel;
	public Text messageLabel;

	/// <summary>
	/// Static, so it is shared by all instances and survives scene changes.
	/// </summary>
	static Queue<PendingMessage> pendingMessages = new Queue<PendingMessage> ();
	//store messages to display
	public struct PendingMessage
	{
		public string msg;
		public float displayDuration;
	}
	private bool isShowingMessage;

	private Vector2 InPosition;
	private Vector2 OutPosition;

	private static GameMessageDisplay _instance;

	private void Awake()
	{
		// Init reads the panel's designer-placed position as InPosition before moving it
		// off-screen, so nothing else may move the panel first.
		Init();
		isShowingMessage = false;
	}

	private static GameMessageDisplay Instance()
	{
		if (!_instance)
		{
			_instance = FindObjectOfType<GameMessageDisplay>();
		}
		return _instance;
	}

	private void Init()
	{
		RectTransform rectPanelTransform = Panel.GetComponent<RectTransform>();
		InPosition = 	 rectPanelTransform.anchoredPosition;
		// One panel width plus 150 to the right, so a 300-wide panel rests 450 units right of
		// InPosition.
		OutPosition = new Vector2(InPosition.x + Vector2.right.x * (rectPanelTransform.rect.width + 150), InPosition.y);
		rectPanelTransform.anchoredPosition = OutPosition;
		_instance = this;
	}

	private void ActivateWithMessage(string message, float duration )
	{
		// Cancels any running slide and snaps the panel back out before the new text is shown.
		StopAllCoroutines();
		ResetPositions();
		messageLabel.text = message;
		StartCoroutine(Animation(duration));
	}
	
	/// <summary>
	/// A message occupies about 1 s of slide-in, its duration, then 1 s of slide-out, so the
	/// default 4 gives roughly 6 s before the next is dequeued.
	/// </summary>
	private IEnumerator Animation( float messageDuration )
	{
		// Keeps Update from dequeuing until the slide-out has finished.
		isShowingMessage = true;
		// set the panel active
		Panel.SetActive(true);
		// animate it
		yield return StartCoroutine(Move(OutPosition, InPosition));
		// wait a few seconds
		yield return new WaitForSeconds(messageDuration);
		// animate it
		yield return StartCoroutine(Move(InPosition, OutPosition));
		ResetPositions();
		isShowingMessage = false;
		// set the panel inactive
		Panel.SetActive(false);
	}

	private IEnumerator Move(Vector3 StartPosition, Vector3 EndPositon)
	{
		float time = 1.0f;
		var t = 0f;
		while (t <= 1.0f)
		{
			// Unscaled time lets the slide run even when timeScale is 0. SmoothStep clamps t to
			// 0–1, so the final frame lands exactly on EndPositon, and the nested SmoothStep
			// steepens the ease.
			t += (Time.unscaledDeltaTime / time) ;
			Panel.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp (StartPosition, EndPositon, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));
			yield return 0;
		}
	}

	private void ResetPositions()
	{
		Panel.transform.GetComponent<RectTransform> ().anchoredPosition = OutPosition;
	}

	private void Update()
	{
		// At most one message is dequeued per frame, and only while the panel is idle.
		if( pendingMessages.Count > 0 && !isShowingMessage )
		{
			PendingMessage message = pendingMessages.Dequeue();
			ActivateWithMessage(message.msg, message.displayDuration);
		}
	}

	public static void AddMessage ( string message )
	{
		// Every message added this way stays on screen for 4 seconds.
		float defaultDisplayDuration = 4;

		PendingMessage pendingMessage = new PendingMessage();
		pendingMessage.msg = message;
		pendingMessage.displayDuration = defaultDisplayDuration;
		pendingMessages.Enqueue(pendingMessage);
	}

}

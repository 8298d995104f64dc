/*
 * Shows queued text messages one at a time on a sliding UI panel. Any code calls the static
 * AddMessage, and the panel instance's Update dequeues a message only when none is showing.
 * Animate then runs a coroutine that slides the panel in, holds for a duration and slides it back.
 * The queue is static, so messages added before the panel starts wait until it runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class EventNotification : MonoBehaviour {

    private static Queue<string> pendingMessages = new Queue<string>();

    Vector3 InPosition;
    Vector3 OutPosition;
    Text challengeLabel;
    bool isShowingMessage;

    private static EventNotification _instance;
    
    void Start()
    {
        _instance = this;
       
        Init();

        isShowingMessage = false;
    }

    public static EventNotification Instance ()
    {
        if(_instance == null)
        {
            // The lookup path is fixed, so the panel must exist under that hierarchy and carry
            // this component.
            _instance = GameObject.Find("EventNotifier/SafeRegionScale/Panel").GetComponent<EventNotification>();
		}
		return _instance;

    }

    void Init()
    {
        OutPosition = GetComponent<RectTransform> ().anchoredPosition;
        // The panel rests at InPosition (the authored position moved to y -150) between messages.
        // It slides to OutPosition, its authored anchoredPosition, while a message shows.
        InPosition = new Vector3 (OutPosition.x, -150f, OutPosition.z);

        challengeLabel = transform.Find("Label").GetComponent<Text>();

		ResetPosition();
    }

    void Update ()
    {
        int numMessages = pendingMessages.Count;

        if (numMessages > 0 && !isShowingMessage)
        {
            string message = pendingMessages.Dequeue();

            // Count is read before Dequeue, so 1 means this is the last message and it stays 3
            // seconds; while more wait, each stays 2 seconds.
            float duration = numMessages == 1 ? 3.0f : 2.0f;

            Animate(message, duration);
        }
    }

    void Animate(string challengeDetails, float duration) 
    {
        isShowingMessage = true;
        StopAllCoroutines();

        if(challengeLabel != null)
            challengeLabel.text = challengeDetails;

        StartCoroutine(this.Animation(duration));
    }

    IEnumerator Animation(float duration)
    {
        yield return StartCoroutine(Move(InPosition, OutPosition));
        
        yield return new WaitForSeconds(duration);
        
        yield return StartCoroutine(Move(OutPosition, InPosition));

        ResetPosition();
        
        // Cleared only after slide-out finishes, so Update cannot start the next message
        // mid-animation.
        isShowingMessage = false;
    }

    IEnumerator Move(Vector3 StartPosition, Vector3 EndPositon)
    {
        float time = 1.0f;
        float t = 0.0f;

        RectTransform rect = GetComponent<RectTransform>();

        while(t <= 1.0f)
        {
            // With time 1 each slide takes about one second. unscaledDeltaTime keeps it moving
            // while Time.timeScale is 0.
            t += Time.unscaledDeltaTime / time;
            // Nesting SmoothStep eases more strongly at both ends than a single call.
            rect.anchoredPosition = Vector3.Lerp(StartPosition, EndPositon, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, t)));
            
            yield return 0;
        }

        // The loop exits once t passes 1, so the final position is set exactly here.
        rect.anchoredPosition = EndPositon;
    }

    void ResetPosition()
    {
        GetComponent<RectTransform> ().anchoredPosition = InPosition;
    }

    public static void AddMessage (string message)
    {
        pendingMessages.Enqueue (message);
    }
}

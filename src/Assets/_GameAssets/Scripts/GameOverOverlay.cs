/*
 * Slides a game-over panel in from the left and fills its labels with the level's total points.
 * Start records the panel's placed position as the target, moves it half a screen width left and
 * hides it. Show then activates it, sets the text and runs SlideIn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverOverlay : MonoBehaviour
{
    GameObject overlay;
    Vector3 initialPosition;
    Vector3 finalPosition;

    Text FinishedLabel;
    Text ScoreLabel;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find only sees active objects, so the group must be active when Start runs.
        overlay = GameObject.Find("GameOverOverlayGroup");
        finalPosition = overlay.transform.position;
        initialPosition = new Vector3(overlay.transform.position.x - Screen.width / 2, overlay.transform.position.y, overlay.transform.position.z);
        overlay.transform.position = initialPosition;
        overlay.SetActive(false);

        // Transform.Find also searches inactive children, so these lookups still work after the
        // group was deactivated above.
        FinishedLabel = this.transform.Find("GameOverOverlayGroup/Text/MasteryLabel").GetComponent<Text>();
        ScoreLabel = this.transform.Find("GameOverOverlayGroup/Text/PointsLabel").GetComponent<Text>();
    }

    public IEnumerator Show()
    {
        overlay.SetActive(true);

        FinishedLabel.text = "finished";
        // The "#,#" format renders zero as an empty string, so zero gets its own text; the int
        // cast sends values like 0.4 here too.
        if ((int)GameEntryPoint.levelManager.pointsManager.totalPoints == 0)
        {
            ScoreLabel.text = "0 pts";
        }
        else
        {
            ScoreLabel.text = "" + GameEntryPoint.levelManager.pointsManager.totalPoints.ToString("#,#") + " pts";
        }

        yield return StartCoroutine(SlideIn());
    }

    public IEnumerator SlideIn()
    {
        float elapsedTime = 0;
        float smoothTime = 0.05f;
        Vector3 velocity = Vector3.zero;

        // Runs for 0.1 s of scaled time with no final snap, so the panel ends wherever SmoothDamp
        // has brought it.
        while (elapsedTime < 2 * smoothTime)
        {
            overlay.transform.position = Vector3.SmoothDamp(overlay.transform.position, finalPosition, ref velocity, smoothTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

    public void DisableOverlay()
    {
        overlay.SetActive(false);
    }
}

/*
 * Moves two letterbox bars on and off screen. Awake takes the Topbar and Bottombar anchored
 * positions as the on-screen spots, derives off-screen spots 300 units above and below, and parks
 * the assigned overlays there. Show and Hide start coroutines that ease between the two over 2
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class LetterboxingAnimation : MonoBehaviour
{
    public GameObject topOverlay;
    public GameObject bottomOverlay;
    Vector3 topInPosition;
    Vector3 topOutPosition;
    Vector3 bottomInPosition;
    Vector3 bottomOutPosition;

    void Awake()
    {
        // Found with GameObject.Find, so both bars must be active when Awake runs.
        topInPosition = GameObject.Find("CameraAnimationOverlay/SafeRegionScale/Topbar").GetComponent<RectTransform>().anchoredPosition;
        topOutPosition = new Vector3(topInPosition.x, topInPosition.y + 300f, topInPosition.z);
        bottomInPosition = GameObject.Find("CameraAnimationOverlay/SafeRegionScale/Bottombar").GetComponent<RectTransform>().anchoredPosition;
        bottomOutPosition = new Vector3(bottomInPosition.x, bottomInPosition.y - 300f, bottomInPosition.z);
        topOverlay.transform.GetComponent<RectTransform>().anchoredPosition = topOutPosition;
        bottomOverlay.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(bottomOutPosition.x, bottomOutPosition.y, bottomOutPosition.z);

    }

    public void Show()
    {
        StartCoroutine(LerpIn());
    }

    public void Hide()
    {
        StartCoroutine(LerpOut());
    }

    /// <summary>
    /// t climbs by deltaTime / 2 per frame, about 120 frames at 60 fps; SmoothStep clamps t, so the
    /// last pass, with t a little above 1, lands exactly on the target.
    /// </summary>
    IEnumerator LerpIn()
    {
        topOverlay.SetActive(true);
        bottomOverlay.SetActive(true);

        float time = 2f;
        float t = 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / time;
            topOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(topOutPosition, topInPosition, Mathf.SmoothStep(0f, 1f, t));
            bottomOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(bottomOutPosition, bottomInPosition, Mathf.SmoothStep(0f, 1f, t));
            // Yielding 0 waits one frame, the same as yielding null.
            yield return 0;
        }
    }

    /// <summary>
    /// The bars are deactivated only after they have reached the off-screen spots.
    /// </summary>
    IEnumerator LerpOut()
    {
        float time = 2f;
        float t = 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / time;
            topOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(topInPosition, topOutPosition, Mathf.SmoothStep(0f, 1f, t));
            bottomOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(bottomInPosition, bottomOutPosition, Mathf.SmoothStep(0f, 1f, t));
            yield return 0;
        }

        topOverlay.SetActive(false);
        bottomOverlay.SetActive(false);
    }

}

/*
 * Drives the pause transition: two panels slide in from opposite sides while the game slows, a
 * low-pass filter muffles audio and the camera blurs. Init must run first, since it finds the
 * panels and camera components, stores the authored positions as targets and parks the panels half
 * a screen width off screen. Show slides in, then turns on blur and sets timeScale to 0.01; Hide
 * reverses this and restores timeScale to 1. HideWorldInfoOnly briefly shows just the left panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PauseAnimation : MonoBehaviour {
    GameObject leftOverlay;
    GameObject rightOverlay;
    Vector3 leftInitialPosition;
    Vector3 leftFinalPosition;
    Vector3 rightInitialPosition;
    Vector3 rightFinalPosition;

    BlurOptimized cameraBlur;
    AudioLowPassFilter audioLowPassFilter;
    /// <summary>
    /// Set to 2000 Hz in Init; SlideIn damps the cutoff toward it, and SlideOut damps it back
    /// toward the 22000 Hz off value.
    /// </summary>
    float audioLowPassFilterOnValue;
    const float audioLowPassFilterOffValue = 22000;

    public void Init()
    {
        // There are two versions of the pause leftOverlay, one with the worldinfo and one with the level info.
        leftOverlay = GameObject.Find("Canvas/SafeRegionScale/WorldInfo");
        // Falls back to the LevelInfo panel when WorldInfo isn't found; GameObject.Find returns
        // null for missing or inactive objects.
        if (leftOverlay == null)
        {
            leftOverlay = GameObject.Find("Canvas/SafeRegionScale/LevelInfo");
        }
        rightOverlay = GameObject.Find("Canvas/SafeRegionScale/Screens");
        leftFinalPosition = leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition;
        // The start lies half the screen width to the left, e.g. x 100 on a 1920-wide screen
        // starts at -860; Screen.width / 2 is integer division.
        leftInitialPosition = new Vector3(leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition.x - (Screen.width / 2), leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition.y, 0f);
        rightFinalPosition = rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition;
        rightInitialPosition = new Vector3(rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition.x + (Screen.width / 2), rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition.y, 0f);

        leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = leftInitialPosition;
        rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition = rightInitialPosition;

        // Camera.main must carry BlurOptimized and AudioLowPassFilter components, or these lines
        // throw.
        cameraBlur = Camera.main.GetComponent<BlurOptimized>();
        cameraBlur.enabled = false;

        audioLowPassFilter = Camera.main.transform.GetComponent<AudioLowPassFilter>();
        audioLowPassFilterOnValue = 2000f;
        // The cutoff starts at the off value, so the first SlideIn damps down from 22000 Hz.
        audioLowPassFilter.cutoffFrequency = audioLowPassFilterOffValue;
        audioLowPassFilter.enabled = false;
    }

    public IEnumerator Show()
    {
        AudioSingleton.instance.PlaySoundEffectOverrideGameState(SoundEffectConstants.BOOM);
        leftOverlay.SetActive(true);
        rightOverlay.SetActive(true);
        yield return StartCoroutine(SlideIn());

        // Blur and near-frozen time begin only once the panels have arrived; 0.01 rather than 0
        // keeps deltaTime above zero, which SlideOut's timed loop needs to finish.
        cameraBlur.enabled = true;
        Time.timeScale = 0.01f;
    }

    public IEnumerator Hide()
    {
        // Blur goes off before the slide, so the panels leave over the unblurred scene.
        cameraBlur.enabled = false;
        yield return StartCoroutine(SlideOut());
        leftOverlay.SetActive(false);
        rightOverlay.SetActive(false);
        // Restores full speed, since SlideOut only ramps timeScale partway.
        Time.timeScale = 1f;
    }

    public IEnumerator HideWorldInfoOnly()
    {
        // Shows only the left panel, holds it for one second of scaled time (WaitForSeconds
        // follows timeScale), then leaves it off screen but still active.
        leftOverlay.SetActive(true);
        rightOverlay.SetActive(false);

        yield return StartCoroutine(SlideInWorldInfoOnly());

        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(SlideOutWorldInfoOnly());
    }

    public IEnumerator SlideIn()
    {
        audioLowPassFilter.enabled = true;
        float elapsedTime = 0;
        float smoothTime = 0.05f;
        Vector3 lVelocity = Vector3.zero;
        Vector3 rVelocity = Vector3.zero;
        float audioVelocity = 0f;

        // Counts scaled time, so the loop lasts 0.1 s of game time and the falling timeScale
        // stretches it a little in real time.
        while (elapsedTime < 2 * smoothTime)
        {
            // Bounce game to a stop
            if (Time.timeScale - 0.02f > 0)
            {
                // The positive check keeps timeScale above zero, so deltaTime never hits 0 and the
                // loop can end; from 1 it drops 0.02 each frame.
                Time.timeScale -= 0.02f;
            }

            leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.SmoothDamp(leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition, leftFinalPosition, ref lVelocity, smoothTime);
            rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.SmoothDamp(rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition, rightFinalPosition, ref rVelocity, smoothTime);
            // Mathf.SmoothDamp uses Time.deltaTime by default, so the cutoff falls with the same
            // game-time pacing as the panels.
            audioLowPassFilter.cutoffFrequency = Mathf.SmoothDamp(audioLowPassFilter.cutoffFrequency, audioLowPassFilterOnValue, ref audioVelocity, smoothTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Snaps to the exact targets, because 0.1 s of SmoothDamp with smoothTime 0.05 gets close
        // but not all the way.
        leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = leftFinalPosition;
        rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition = rightFinalPosition;
        audioLowPassFilter.cutoffFrequency = audioLowPassFilterOnValue;
    }

    public IEnumerator SlideOut()
    {
        float elapsedTime = 0;
        float smoothTime = 0.05f;
        Vector3 lVelocity = Vector3.zero;
        Vector3 rVelocity = Vector3.zero;
        float audioVelocity = 0f;

        // Starting from Show's 0.01 at 60 fps, scaled time reaches 0.1 s after roughly 24 frames,
        // with timeScale near 0.5 by then.
        while (elapsedTime < 2 * smoothTime)
        {
            // Speed game back up to normal
            if (Time.timeScale + 0.02f < 100)
            {
                // Keeps timeScale below 100.
                Time.timeScale += 0.02f;
            }

            leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.SmoothDamp(leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition, leftInitialPosition, ref lVelocity, smoothTime);
            rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.SmoothDamp(rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition, rightInitialPosition, ref rVelocity, smoothTime);
            audioLowPassFilter.cutoffFrequency = Mathf.SmoothDamp(audioLowPassFilter.cutoffFrequency, audioLowPassFilterOffValue, ref audioVelocity, smoothTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }


        leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = leftInitialPosition;
        rightOverlay.transform.GetComponent<RectTransform>().anchoredPosition = rightInitialPosition;
        // The cutoff keeps its last damped value rather than being snapped; the filter is simply
        // switched off.
        audioLowPassFilter.enabled = false;
    }

    public IEnumerator SlideInWorldInfoOnly()
    {
        float elapsedTime = 0;
        float smoothTime = 0.5f;
        Vector3 lVelocity = Vector3.zero;

        // Ends once the panel is within 1 unit of its target rather than on a timer, so the
        // duration follows from smoothTime 0.5.
        while (Vector3.Distance(leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition, leftFinalPosition) > 1)
        {
            leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.SmoothDamp(leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition, leftFinalPosition, ref lVelocity, smoothTime);
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = leftFinalPosition;
    }

    public IEnumerator SlideOutWorldInfoOnly()
    {
        float elapsedTime = 0;
        float smoothTime = 0.6f;
        Vector3 lVelocity = Vector3.zero;

        // Runs for 1.2 s of scaled time and then snaps to the off-screen position.
        while (elapsedTime < 2 * smoothTime)
        {
            leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.SmoothDamp(leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition, leftInitialPosition, ref lVelocity, smoothTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        leftOverlay.transform.GetComponent<RectTransform>().anchoredPosition = leftInitialPosition;
    }

    public void DisableAudioFilter()
    {
        // Resets the cutoff to the off value but leaves the filter's enabled state alone.
        audioLowPassFilter.cutoffFrequency = audioLowPassFilterOffValue;
    }

    // Don't disable the mesh renderer, the blur effect uses the current frame to render the blur.
    public void DisableBlur()
    {
        cameraBlur.enabled = false;
    }
}

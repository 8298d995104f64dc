/*
 * Slides an overworld pause overlay horizontally, driven by an owner that sets isFadingIn or
 * isFadingOut and calls Update each frame. Sliding in ends with timeScale 0; sliding out ramps
 * time back up, then sets the RUNNING state and timeScale 1.
 */
using UnityEngine;

public class PauseScreenAnimation
{
    public bool isFadingIn;
    public bool isFadingOut;

    GameObject overlay;
    Vector3 initialPosition;
    Vector3 finalPosition;

    float time;

    public PauseScreenAnimation()
    {
        isFadingIn = isFadingOut = false;

        overlay = GameObject.Find("OverworldPauseOverlay");
        finalPosition = overlay.transform.position;
        // The start x sits 10 units past Screen.width, keeping the overlay's authored y and z.
        initialPosition = new Vector3(Screen.width + 10f, overlay.transform.position.y, overlay.transform.position.z);
        overlay.transform.position = initialPosition;
    }

    public void Update()
    {
        // Fading in wins when both flags are set; the check below only logs that case.
        if (isFadingIn)
        {
            UpdateIn();
        }
        else if (isFadingOut)
        {
            UpdateOut();
        }

        if (isFadingIn && isFadingOut)
        {
            Debug.Log("error: isFadingIn && isFadingOut");
        }
    }

    public void UpdateIn()
    {
        time += Time.deltaTime;
        if (!overlay.activeSelf)
        {
            overlay.SetActive(true);
        }
        // Only logs after 5 s; the slide keeps running until UpdateAnimationIn reports done.
        if (time > 5f)
        {
            Debug.Log("backup switched (Lerp never made its target)");
        }

        if (UpdateAnimationIn())
        {
            isFadingIn = false;
        }
    }

    public void UpdateOut()
    {
        time += Time.deltaTime;
        if (!overlay.activeSelf)
        {
            overlay.SetActive(true);
        }
        if (time > 5f)
        {
            Debug.Log("backup switched (Lerp never made its target)");
        }

        if (UpdateAnimationOut())
        {
            isFadingOut = false;
        }
    }

    public bool UpdateAnimationIn()
    {

        // Each frame closes 15 * deltaTime of the remaining x gap, e.g. a quarter at 60 fps, and
        // snaps once within 50 units.
        overlay.transform.position = new Vector3(Mathf.Lerp(overlay.transform.position.x, finalPosition.x, Time.deltaTime * 15f), overlay.transform.position.y, overlay.transform.position.z);

        if (Vector3.Distance(overlay.transform.position, finalPosition) < 50)
        {
            overlay.transform.position = finalPosition;
            time = 0;
            Time.timeScale = 0.0f;
            return true;
        }

        return false;
    }

    public bool UpdateAnimationOut()
    {
        overlay.transform.position = new Vector3(Mathf.Lerp(overlay.transform.position.x, initialPosition.x, Time.deltaTime * 15f), overlay.transform.position.y, overlay.transform.position.z);
        // Fading in left timeScale at 0 and so deltaTime at 0; raising it by 0.02 per call lets
        // deltaTime grow, so the lerp can move at all.
        Time.timeScale += 0.02f;
        if (Vector3.Distance(overlay.transform.position, initialPosition) < 50)
        {
            overlay.transform.position = initialPosition;
            time = 0;
            GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);
            Time.timeScale = 1.0f;
            return true;
        }

        return false;
    }

    public void disableOverlay()
    {
        overlay.SetActive(false);
    }
}

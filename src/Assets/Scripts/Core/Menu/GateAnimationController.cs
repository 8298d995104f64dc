/*
 * Raises a gate when an object tagged Car enters its trigger and lowers it when the car leaves, by
 * playing the clip Default Take forward or backward. isUp records which way the gate was last
 * sent. If the clip is still playing when a trigger fires, the request waits in lazyUp or
 * lazyDown, and Update carries it out once the clip stops.
 */
using UnityEngine;

public class GateAnimationController : MonoBehaviour
{
    bool isUp;
    bool lazyUp;
    bool lazyDown;

    // Use this for initialization
    void Start()
    {
        isUp = false;
        lazyUp = false;
        lazyDown = false;
    }

    // Update is called once per frame
    void Update()
    {
        // lazyUp is checked first, so when both flags are set the lowering waits until the raise
        // it triggers has finished.
        if (lazyUp)
        {
            if (!GetComponent<Animation>().isPlaying)
            {
                UpAnimation();
                lazyUp = false;
            }
        }
        else if (lazyDown)
        {
            if (!GetComponent<Animation>().isPlaying)
            {
                DownAnimation();
                lazyDown = false;
            }
        }
    }

    void OnTriggerEnter(Collider hit)
    {
		if (hit.CompareTag("Car") && !GetComponent<Animation>().isPlaying && isUp == false)
        {
            UpAnimation();
        }
        else if (hit.CompareTag("Car") && isUp == false)
        {
            lazyUp = true;
        }
    }
    void OnTriggerExit(Collider hit)
    {
		if (hit.CompareTag("Car") && !GetComponent<Animation>().isPlaying && isUp == true)
        {
            DownAnimation();
        }
        else if (hit.CompareTag("Car") && isUp == true)
        {
            lazyDown = true;
        }
    }

    void UpAnimation()
    {
        isUp = true;
        GetComponent<Animation>()["Default Take"].speed = 1;
        GetComponent<Animation>().Play("Default Take");
    }
    void DownAnimation()
    {
        isUp = false;
        GetComponent<Animation>().Rewind();
        GetComponent<Animation>()["Default Take"].speed = -1;
        // Starting at the clip's length with speed -1 plays the clip from end to start, so the
        // gate lowers along the same motion it used going up.
        GetComponent<Animation>()["Default Take"].time = GetComponent<Animation>()["Default Take"].length;
        GetComponent<Animation>().Play("Default Take");
    }
}

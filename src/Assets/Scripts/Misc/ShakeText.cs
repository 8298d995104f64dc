/*
 * Moves this object around the position recorded in Start, driven from Update. Shake makes it
 * jitter around that point with an amplitude that ramps up quadratically. MoveOut slides it left
 * at a fixed speed, and both end by snapping back to that point.
 */
using UnityEngine;

public class ShakeText : MonoBehaviour
{
    float MAX_SPEED = 40f; //Lower is slower
    float MAX_AMOUNT = 1000f; //Lower is slower


    private float currentLerpTime;
    private float currentSpeed;

    private float timeToShakeFor;
    private float timeLeft;
    private Vector3 originalPosition;

    private bool isShaking;
    private bool isMovingLeft;

    // Start is called before the first frame update
    void Start()
    {
        originalPosition = transform.position;
        Reset();
    }

    private void Reset()
    {
        currentSpeed = timeToShakeFor = timeLeft = currentLerpTime = 0f;
        transform.position = originalPosition;
        isShaking = isMovingLeft = false;
    }

    public void Shake(float time) {
        // A Shake call while a shake is running is ignored; it neither restarts nor extends the
        // timer.
        if(!isShaking) {
            isShaking = true;
            timeToShakeFor = timeLeft = time;
            currentLerpTime = 0f;
        }
    }

    public void Cancel()
    {
        if (!isMovingLeft)
            Reset();
    }

    public void MoveOut()
    {
        if (!isMovingLeft)
        {
            Reset();
            isMovingLeft = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isShaking)
        {
            currentLerpTime += Time.deltaTime;

            // Squaring the elapsed fraction ramps the amplitude: in a 2 s shake, after 1 s
            // lerpRate is 0.25 and currentSpeed is 1.25, reaching 5 at the end.
            float lerpRate = currentLerpTime / timeToShakeFor;
            lerpRate *= lerpRate;

            currentSpeed = Mathf.Lerp(0f, 5f, lerpRate);

            transform.position = new Vector3(originalPosition.x + (currentSpeed * Mathf.Sin(Time.time * MAX_SPEED)),
                originalPosition.y + (currentSpeed * Mathf.Sin(Time.time * MAX_AMOUNT)), originalPosition.z);

            timeLeft -= Time.deltaTime;

            if (timeLeft < 0f)
            {
                isShaking = false;
                transform.position = originalPosition;
            }
        }
        else if (isMovingLeft)
        {
            // Slides left at 222 units per second, but only while no shake is running, since
            // shaking is checked first.
            transform.position = new Vector3(transform.position.x - (Time.deltaTime * 222.0f), transform.position.y, transform.position.z);

            if (transform.position.x < originalPosition.x - 220f)
            {
                Reset();
            }
        }
    }
}

/*
 * Drives the replay camera in one of two modes cycled by the SwitchCamera button. In the standard
 * view a CameraFollowIsometric component on the same object moves the camera. The cinematic view
 * parks the camera at offsets around the car, keeps looking at it, and jumps to another offset
 * when the view is blocked, too flat or held too long. Holding four buttons at once toggles a free
 * camera flown with player-0 input, and the zoom axis narrows the field of view in every mode,
 * smoothed in unscaled time.
 */
using UnityEngine;
using Rewired;

public class ReplayCamera : MonoBehaviour
{
    public enum ReplayCameraMode
    {
        StandardView,
        Cinematic,
        Uninitialized
    }

    /// <summary>
    /// How far the free camera may drop below the car's height.
    /// </summary>
    public float MIN_HEIGHT_BELOW_CAR;

    public float zoomFOVMin = 20;
    float defaultFOV;

    public float MIN_CAMERA_PITCH = 40;
    public float MAX_HEIGHT_ABOVE_CAR = 75;

    /// <summary>
    /// Seconds a cinematic point is kept before a new one is chosen, even if the car stays visible.
    /// </summary>
    public static float CINEMATIC_SWITCH_DELAY = 8f;
    /// <summary>
    /// Shortest time on one cinematic point, so a blocked view cannot make the camera jump every
    /// frame.
    /// </summary>
    public static float CINEMATIC_SWITCH_MIN_WAIT = 0.75f;
    float cinematicFOV = 35;

    /// <summary>
    /// Starts as StandardView, the enum's zero value, so the first SwitchCamera goes to Cinematic.
    /// </summary>
    ReplayCameraMode currentMode;

    Camera myCamera;
    Vector3 cinematicPoint1;
    Vector3 cinematicPoint2;
    /// <summary>
    /// Car-space offsets tried in turn for cinematic shots, all above and ahead of the car and
    /// differing only sideways.
    /// </summary>
    Vector3[] cinematicOffsets = new Vector3[]
    {
        new Vector3(10, 55, 60),
        new Vector3(-20, 55, 60),
        new Vector3(-30, 55, 60),
        new Vector3(30, 55, 60),
    };
    private AxisCarController theCar;

    private Quaternion defaultRotation;

    private float timeSwitchedToPoint = 0;

    int raycastLayerMask;

    private bool freeCamera = false;
    private bool pressingFreeCamCombo = false;
    private Vector3 lastLookDelta = Vector3.zero;

    int cinematicOffsetIdx = 0;

    void Start()
    {
        myCamera = gameObject.GetComponent<Camera>();
        defaultFOV = myCamera.fieldOfView;
        defaultRotation = myCamera.transform.rotation;
        theCar = FindObjectOfType<AxisCarController>();

        int wallLayer = LayerMask.NameToLayer("Wall");
        int clippingLayer = LayerMask.NameToLayer("ClippingPoint");
        int ignoreCollisionsLayer = LayerMask.NameToLayer("IgnoreCollisions");

        // Builds a mask of the car's own layer and three named layers, then inverts it so
        // visibility raycasts ignore those layers.
        raycastLayerMask = (1 << theCar.gameObject.layer) | 
            (1 << wallLayer) | (1 << clippingLayer) | (1 << ignoreCollisionsLayer);
        raycastLayerMask = ~raycastLayerMask;
    }

    /// <summary>
    /// Free-camera velocity, kept between frames so movement carries momentum.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    void Update()
    {
		var player = ReInput.players.GetPlayer(0);

        bool freeCameraCombo = player.GetButton("Rewind")
            && player.GetButton("FastForward")
            && player.GetButton("FreeMoveUp")
            && player.GetButton("FreeMoveDown");

        // Toggles only on the frame the full combo becomes held, not on every frame it stays held.
        if (freeCameraCombo && !pressingFreeCamCombo)
        {
            ToggleFreeCam();
        }

        pressingFreeCamCombo = freeCameraCombo;

        float zoomFOV = player.GetAxis("Zoom");

        UpdateFov(zoomFOV);

        if (player.GetButtonDown("SwitchCamera"))
        {
            // Switching the view always leaves free mode as well.
            if (freeCamera)
            {
                ToggleFreeCam();
            }
            SwitchCamera();
        }

        if (freeCamera)
        {
            UpdateFreeCam();
        }
        else if (currentMode == ReplayCameraMode.Cinematic) {
            transform.LookAt(theCar.transform.position);

            bool hit = !CanSeeCarFromPoint(transform.position);
            // Unity reports pitch as 0 to 360 degrees, so below 40 is too shallow and above 180 is
            // looking upwards.
            bool pointingUp = (transform.eulerAngles.x < MIN_CAMERA_PITCH || transform.eulerAngles.x > 180f);
            bool delayElapsed = Time.time - timeSwitchedToPoint > CINEMATIC_SWITCH_DELAY;

            if (delayElapsed || hit || pointingUp)
            {
                // Even when a switch is due, the current point is kept for at least 0.75 seconds.
                if (Time.time - timeSwitchedToPoint > CINEMATIC_SWITCH_MIN_WAIT)
                {
                    FindCinematicPoint();
                }
            }
        }
    }

    public void ToggleFreeCam()
    {
        freeCamera = !freeCamera;
        // The follow component runs only in standard view with free mode off.
        gameObject.GetComponent<CameraFollowIsometric>().enabled = !freeCamera && currentMode != ReplayCameraMode.Cinematic;
    }

    public void SwitchCamera()
    {
        // Modulo the Uninitialized value (2) alternates StandardView and Cinematic and never lands
        // on Uninitialized.
        int nextMode = ((int)currentMode + 1) % (int)ReplayCameraMode.Uninitialized;
        currentMode = (ReplayCameraMode)nextMode;

        switch (currentMode)
        {
            case ReplayCameraMode.StandardView:
                gameObject.GetComponent<CameraFollowIsometric>().enabled = true;
                transform.rotation = defaultRotation;
                break;
            case ReplayCameraMode.Cinematic:
                gameObject.GetComponent<CameraFollowIsometric>().enabled = false;
                FindCinematicPoint();
                // Narrows to the cinematic field of view but leaves an already narrower one as it
                // is.
                myCamera.fieldOfView = Mathf.Min(myCamera.fieldOfView, cinematicFOV);
                break;
        }

        Debug.Log("Camera mode:" + currentMode);
    }

    /// <summary>
    /// Targets the mode's default FOV interpolated toward zoomFOVMin by the axis; unless instant,
    /// each frame closes 5 times the unscaled delta of the gap, about 8 percent at 60 frames per
    /// second.
    /// </summary>
    void UpdateFov(float axisInput, bool instant = false)
    {
        float targetFov = Mathf.Lerp(DefaultFOV(), zoomFOVMin, axisInput);
        float newFov = Mathf.Lerp(myCamera.fieldOfView, targetFov, UnityEngine.Time.unscaledDeltaTime * 5.0f);

        if (instant)
        {
            newFov = targetFov;
        }

        myCamera.fieldOfView = newFov;
    }

    float DefaultFOV()
    {
        if (currentMode == ReplayCameraMode.Cinematic)
        {
            return cinematicFOV;
        }
        return defaultFOV;
    }

    /// <summary>
    /// Advances round-robin through the offsets and takes the first from which the car is visible;
    /// after all four fail it keeps the last one tried. It restarts the switch timer and returns
    /// false only when there is no car.
    /// </summary>
    bool FindCinematicPoint()
    {
        if (theCar)
        {
            int retryAttempts = 0;

            Vector3 newPoint = Vector3.zero;
            while (retryAttempts < cinematicOffsets.Length)
            {
                cinematicOffsetIdx = (cinematicOffsetIdx + 1) % cinematicOffsets.Length;
                newPoint = theCar.transform.TransformPoint(cinematicOffsets[cinematicOffsetIdx]);

                if (!CanSeeCarFromPoint(newPoint))
                {
                    retryAttempts++;
                    continue;
                }

                break;
            }
            timeSwitchedToPoint = Time.time;
            transform.position = newPoint;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Casts from the point toward a spot 2 up and 2 ahead of the car; any hit on an unmasked layer
    /// before reaching it means the car is hidden.
    /// </summary>
    private bool CanSeeCarFromPoint(Vector3 point)
    {
        Vector3 focusPoint = theCar.transform.TransformPoint(new Vector3(0, 2, 2));
        Vector3 ray = focusPoint - point;

        RaycastHit hit;
        if (Physics.Raycast(new Ray(point, ray.normalized), out hit, ray.magnitude, raycastLayerMask))
        {
            Debug.Log("Raycast hit: " + hit.collider.gameObject, hit.collider.gameObject);

            Debug.DrawLine(transform.position, hit.point, Color.red, 60);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves the free camera relative to its horizontal facing, with a speed cap of 25 and drag,
    /// clamps its height to a band around the car, and turns it by smoothed look input.
    /// </summary>
    void UpdateFreeCam()
    {
        float accel = 20.0f;
        float maxSpeed = 25.0f;
        float drag = 3.0f;
        float lookSensitivity = 2.0f;

        Cursor.lockState = CursorLockMode.Locked;

        var player = ReInput.players.GetPlayer(0);

        float xAxis = player.GetAxis("FreeMoveHorizontal");
        float zAxis = player.GetAxis("FreeMoveVertical");
        float XAxisLook = player.GetAxis("FreeLookHorizontal");
        float YAxisLook = player.GetAxis("FreeLookVertical");
        float up = player.GetButton("FreeMoveUp") ? 1 : 0;
        float down = player.GetButton("FreeMoveDown") ? -1 : 0;
        float yAxis = up + down;

        Vector3 cameraFwd = myCamera.transform.forward;
        Vector3 proj = cameraFwd;
        proj.y = 0;
        proj.Normalize();

        // Crossing the flattened forward with down gives the horizontal right vector, e.g. forward
        // (0,0,1) yields (1,0,0).
        Vector3 moveVec = Vector3.Cross(proj, Vector3.down);

        Vector3 newAccel = (proj * zAxis + moveVec * xAxis + yAxis * Vector3.up) * accel;

        velocity += newAccel;

        if (velocity.magnitude > maxSpeed)
        {
            velocity = velocity.normalized * maxSpeed;
        }

        // Drag removes 3 times the unscaled delta of the speed each frame, about 5 percent at 60
        // frames per second.
        velocity = velocity * (1 - drag * Time.unscaledDeltaTime);

        myCamera.transform.position += velocity * UnityEngine.Time.unscaledDeltaTime;

        Vector3 pos = myCamera.transform.position;

        float newY = pos.y;

        newY = Mathf.Clamp(newY, theCar.transform.position.y - MIN_HEIGHT_BELOW_CAR,
            theCar.transform.position.y + MAX_HEIGHT_ABOVE_CAR);

        pos.y = newY;
        myCamera.transform.position = pos;

        Vector3 newLookDelta = new Vector3(XAxisLook, YAxisLook, 0);

        // Each frame keeps 75 percent of the previous look delta and takes 25 percent of the new
        // input.
        newLookDelta = (newLookDelta * 0.25f) + (lastLookDelta * 0.75f);

        lastLookDelta = newLookDelta;

        // Yaw turns about the world up axis and pitch about the camera's own right axis, so the
        // camera does not roll.
        myCamera.transform.Rotate(new Vector3(0, newLookDelta.x * lookSensitivity, 0), Space.World);
        myCamera.transform.Rotate(new Vector3(-newLookDelta.y * lookSensitivity, 0, 0), Space.Self);
    }
}

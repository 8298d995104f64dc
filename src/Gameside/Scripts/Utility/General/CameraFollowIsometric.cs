/*
 * Top-down follow camera that eases toward a lead point ahead of the player car, at a fixed height
 * above the car. Start sets the field of view from a saved setting, hides the cursor and finds the
 * car. It then places the camera at a random horizontal offset so it glides in. Each LateUpdate
 * looks the player up again if needed and moves the car's CameraTarget child along the car's
 * forward axis in proportion to forward speed, shortened by spin and by a narrower FOV. It then
 * lerps the camera toward that child plus the offsets.
 */
using UnityEngine;

public class CameraFollowIsometric : MonoBehaviour
{
	public float distance;
	public float xOffset;
	public float zOffset;
	/// <summary>
	/// currentTransform is the car root; cameraTarget is its CameraTarget child, whose local
	/// position this script rewrites every frame.
	/// </summary>
	Transform currentTransform;
	Transform cameraTarget;
    /// <summary>
    /// The FOV set at Start, used as the reference when shortening the lead.
    /// </summary>
    float defaultFOV;

    public float MAX_CAMERA_TARGET_DISTANCE = 20.0f;
	public float MAX_VELOCITY = 20.0f;
    public float MAX_ANGULAR_VELOCITY = 4.5f;

	public float heightDamping = 3.0f;
	public float rotationDamping = 3.0f;
	public float mFollowRate = 3.0f;

	private void Start()
	{
        int fov = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, 10);
        // FOV is 2 × (25 + saved value), so the default of 10 gives 70 degrees.
        GetComponent<Camera>().fieldOfView = 2 * (25 + fov);
        defaultFOV = GetComponent<Camera>().fieldOfView;

		Cursor.visible = false;
		Initialize ();
		// A random offset of up to ±500 on x and z means the first frames show the camera sweeping
		// in through the lerp.
		transform.position = new Vector3(currentTransform.position.x + UnityEngine.Random.Range(-500f, 500f), 
			currentTransform.position.y + distance,
			currentTransform.position.z + UnityEngine.Random.Range(-500f, 500f));
	}

	private void Initialize()
	{
		// The first non-null player manager wins, in the order WorldManager, level manager, then
		// loading manager.
		if (WorldManager.playerManager != null)
		{
			cameraTarget = WorldManager.playerManager.PlayerObject.transform.Find("CameraTarget").transform;
			currentTransform = WorldManager.playerManager.PlayerObject.transform;
		}
		else if (GameEntryPoint.levelManager != null )
		{
			cameraTarget = GameEntryPoint.levelManager.playerManager.PlayerObject.transform.Find("CameraTarget").transform;
			currentTransform = GameEntryPoint.levelManager.playerManager.PlayerObject.transform;
		}
		else if (LoadingManager.playerManager != null)
		{
			cameraTarget = LoadingManager.playerManager.PlayerObject.transform.Find("CameraTarget").transform;
			currentTransform = LoadingManager.playerManager.PlayerObject.transform;
		}
		else
		{
			Debug.Log("error finding player" );
		}
	}


	public void LateUpdate()
	{
		if (cameraTarget == null)
		{
			// Retried every frame until a player is found.
			Initialize();
		}

		float time = Time.deltaTime;
		
		// During replay playback unscaled time is used, so following speed does not depend on
		// timeScale.
		if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
		{
			time = Time.unscaledDeltaTime;
		}

		CalculateCameraTargetLead();
		
		// The lerp factor is time × mFollowRate, so at 60 fps and rate 3 the camera closes 5% of
		// the remaining gap per frame. Height follows the car root, not the target.
		transform.position = Vector3.Lerp(transform.position, new Vector3(cameraTarget.position.x + xOffset, currentTransform.position.y + distance,
			cameraTarget.position.z + zOffset), time * mFollowRate);
	}

	private bool CheckCarGoingSlow() 
	{
		// Forward speed in the car's own frame, so reversing also counts as slow.
		if (currentTransform.InverseTransformDirection(currentTransform.GetComponent<Rigidbody>().velocity).z < 5.0f)
			return true;

		return false;
	}

	private void CalculateCameraTargetLead()
	{
		Vector3 localVelocity = currentTransform.InverseTransformDirection(currentTransform.GetComponent<Rigidbody>().velocity);
		// With defaults, 10 units/s forward gives weight 0.5 and a lead of 10. Reversing gives a
		// negative lead, placing the target behind the car.
		float distanceWeight = localVelocity.z / MAX_VELOCITY;
        float leadDistance = distanceWeight * MAX_CAMERA_TARGET_DISTANCE;
        float fov = GetComponent<Camera>().fieldOfView;

        // take into account what the FOV is
        if (fov < defaultFOV)
        {
            // Zooming in shortens the lead proportionally, so 35 against a default of 70 halves
            // it. A wider FOV leaves it unchanged.
            leadDistance *= (fov / defaultFOV);
        }

        float angularWeight = 1;
        // Above 3 rad/s the weight is spin/3, so the factor (2 - weight) falls: 4.5 rad/s gives
        // 0.5. At or below 3 the factor is 1, and spin past 6 rad/s flips the lead's sign.
        if (currentTransform.GetComponent<Rigidbody>().angularVelocity.magnitude > 3)
        {
            angularWeight = Mathf.Abs(currentTransform.GetComponent<Rigidbody>().angularVelocity.magnitude / 3);
        }
        leadDistance = leadDistance * (2 - angularWeight);

        // The result is clamped to ±MAX_CAMERA_TARGET_DISTANCE and applied only on the local z
        // axis.
        leadDistance = Mathf.Clamp(leadDistance, -MAX_CAMERA_TARGET_DISTANCE, MAX_CAMERA_TARGET_DISTANCE);
        cameraTarget.localPosition = new Vector3(0, 0, leadDistance);
	}
}

using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	Transform target;
	Vector3 offset ;
	public float smoothing = 5.0f;

	void Start()
	{
		if (WorldManager.playerManager != null) {
			target = WorldManager.playerManager.PlayerObject.transform.Find("CameraTarget");
			offset = transform.position - target.position;
		}
	}


	void Update()
	{
		if (target == null) {
			return;
		}

		// Create a position the camera is aiming for based on the offset from the target.
		Vector3 targetCamPos = target.position + offset;

		// Smoothly interpolate between the camera's current position and it's target position.
		transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
	}

}

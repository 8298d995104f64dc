/*
 * Turns the object every frame to face the main camera horizontally.
 */
using UnityEngine;

public class BillboardToCamera : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 target = Camera.main.transform.position - this.transform.position;
		// Zeroing x and z keeps the look point level with the object, so it only yaws. The 180°
		// turn then flips it about y.
		target.x = target.z = 0.0f;
		this.transform.LookAt (Camera.main.transform.position - target);
		this.transform.Rotate (0f, 180f, 0f);
	}
}

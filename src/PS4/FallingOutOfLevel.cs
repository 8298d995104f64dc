using UnityEngine;

public class FallingOutOfLevel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame, so GameOver(false) is called again on each frame while the object
		// stays below -150.
		if (transform.position.y < -150.0f) 
		{
			GameEntryPoint.levelManager.GameOver(false);
		}
	}
}

/*
 * Each frame, watches whether the player's car has all wheels on the ground and tracks a takeoff
 * and landing state. On takeoff, a coroutine turns on a high-pass audio filter on the main camera
 * after 0.4 seconds; on landing, the filter is turned off. While the car is airborne, frame time
 * is added to the airborne stat except during replay playback, and arrow keys or the Rewired stick
 * apply roll and pitch torque. If there is no player manager at Start, the filter and this
 * component are disabled.
 */
using UnityEngine;
using System.Collections;

public class AirborneController : MonoBehaviour {
	private GameObject player;
	private CarDynamics playerCarDynamics;
	/// <summary>
	/// Torque magnitudes applied per frame; pitch is stronger than roll.
	/// </summary>
	private const float ROLL_VALUE = 1000, PITCH_VALUE = 2700;
	private bool isAirborne;
	private AudioHighPassFilter audioHighPassFilter;


	// Use this for initialization
	void Start () {
        // hack for reset, we don't have audioManager, so assume in freeRoam
        if (WorldManager.playerManager == null ) 
        {
            // With no player manager, the filter is switched off and the component disabled, so
            // Update never runs.
            audioHighPassFilter = Camera.main.transform.GetComponent<AudioHighPassFilter>();
            audioHighPassFilter.enabled = false;
            enabled = false;
            return;
            
        }

		// May leave player null; Update then retries AssignPlayer every frame until a player
		// exists.
		AssignPlayer();
		isAirborne = false;
		audioHighPassFilter = Camera.main.transform.GetComponent<AudioHighPassFilter>();
		// Cutoff in hertz for the filtered sound while airborne.
		audioHighPassFilter.cutoffFrequency = 1200.0f;
		audioHighPassFilter.enabled = false;
	}

	// Update is called once per frame
	void Update() 
	{
		if (player != null) 
		{
			// Converts world velocity into the car's local space so y is speed along the car's own
			// up axis.
			Vector3 aerialVelocity = GetComponent<Rigidbody>().transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
		
			if (playerCarDynamics.AllWheelsOnGround() && isAirborne == false) 
			{
				// Also turns the filter back off if the delayed coroutine enabled it after a
				// landing that came within the 0.4 second delay.
				audioHighPassFilter.enabled = false;
			}

			if (playerCarDynamics.AllWheelsOnGround ()== false && isAirborne == false)
			{
				isAirborne = true;
				OnAirborne ();
			}

			else if (playerCarDynamics.AllWheelsOnGround () == true && isAirborne == true)
			{
				OnLanding();
				isAirborne = false;
			}

			if (isAirborne)
			{
				UpdateAirborne();
			}

			// Air control works only while airborne with local vertical speed above 1.3 units per
			// second.
			if (playerCarDynamics.AllWheelsOnGround () == false && Mathf.Abs (aerialVelocity.y) > 1.3) 
			{
				// Any held arrow key takes priority, and the stick axes are ignored for that
				// frame.
				if (UnityEngine.Input.GetKey (KeyCode.LeftArrow) || UnityEngine.Input.GetKey (KeyCode.RightArrow) || UnityEngine.Input.GetKey (KeyCode.UpArrow) || UnityEngine.Input.GetKey (KeyCode.DownArrow)) 
				{
					if (UnityEngine.Input.GetKey(KeyCode.LeftArrow))
						GetComponent<Rigidbody> ().AddRelativeTorque (Vector3.forward * ROLL_VALUE);
					if (UnityEngine.Input.GetKey(KeyCode.RightArrow))
						GetComponent<Rigidbody> ().AddRelativeTorque (-Vector3.forward * ROLL_VALUE);
					if (UnityEngine.Input.GetKey(KeyCode.UpArrow))
						GetComponent<Rigidbody> ().AddRelativeTorque (Vector3.right * PITCH_VALUE);
					if (UnityEngine.Input.GetKey(KeyCode.DownArrow))
						GetComponent<Rigidbody> ().AddRelativeTorque (-Vector3.right * PITCH_VALUE);
				} 
				else 
				{
					float horizontal = Rewired.ReInput.players.GetPlayer (0).GetAxis ("Horizontal");
					float vertical = Rewired.ReInput.players.GetPlayer (0).GetAxis ("Vertical");

					// A dead zone of 0.1 either way; both branches use one formula, so horizontal
					// -1 gives +1000 about forward (as LeftArrow) and 0.5 gives -500.
					if (horizontal < -0.1f) 
					{
						GetComponent<Rigidbody> ().AddRelativeTorque (-Vector3.forward * ROLL_VALUE * horizontal);
					} 
					else if (horizontal > 0.1f) 
					{
						GetComponent<Rigidbody> ().AddRelativeTorque (-Vector3.forward * ROLL_VALUE * horizontal);
					}

					// Vertical -0.5 gives -1350 about the right axis, the same direction as
					// DownArrow.
					if (vertical < -0.1f) 
					{
						GetComponent<Rigidbody> ().AddRelativeTorque (Vector3.right * PITCH_VALUE * vertical);			
					} 
					else if (vertical > 0.1f) 
					{
						GetComponent<Rigidbody> ().AddRelativeTorque (Vector3.right * PITCH_VALUE * vertical);				
					}
				}
			}
		}
		else 
		{
			AssignPlayer();
		}
	}

	void OnAirborne() 
	{
		StartCoroutine(BeginHighPassFilter());
	}

	void UpdateAirborne()
	{
		// Skipped during replay playback so watching a replay does not add airborne time.
		if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback) 
		{
			// Adds this frame's seconds through the float increment.
			Platform.Get ().IncrementStat (GameStatNames.TimeAirborneInFreeRoam, Time.deltaTime);
		}
	}

	void OnLanding() 
	{
		audioHighPassFilter.enabled = false;
	}

	IEnumerator BeginHighPassFilter() 
	{
		yield return new WaitForSeconds (0.4f);
		audioHighPassFilter.enabled = true;
	}

	void AssignPlayer() 
	{
		// Without a player manager the method returns early, leaving player null so Update keeps
		// calling it.
		if (WorldManager.playerManager != null)
        {
            player = WorldManager.playerManager.PlayerObject;
        }

		else
        {
			return;
        }

		playerCarDynamics = player.GetComponent<CarDynamics>();
	}
}

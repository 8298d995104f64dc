/*
 * Trigger zone that switches the player to the car at CAR_INDEX when a collider tagged Car enters
 * it. It runs a white fade, stores the new car and refreshes the player, then runs the fade again
 * with swapped values. Subclasses set CAR_INDEX in their Start before calling base.Start, which
 * finds the sibling spawn marker and hides it. A three-second lockout shared through isTimedOut
 * stops repeated triggers.
 */
using System;
using UnityEngine;
using System.Collections;

public abstract class CarSelection : MonoBehaviour
{
	GameObject SpawnPosition;
	[HideInInspector]
	public int CAR_INDEX;
	bool isTimedOut;

	public virtual void Start()
	{
		// Needs a child named PlayerSpawnPositionNew under this object's parent, or reading
		// gameObject from the null result throws.
		SpawnPosition = transform.parent.Find("PlayerSpawnPositionNew").gameObject;
		SpawnPosition.SetActive(false);
		isTimedOut = false;
	}

	void OnTriggerEnter(Collider other)
	{
		// A car collider named ColliderWall is ignored, and isTimedOut blocks every later entry
		// until TimeOut clears it.
		if ( other.CompareTag("Car") && other.name != "ColliderWall" && !isTimedOut )
		{
			StartCoroutine(ChangeCarAnimation(other));
			isTimedOut = true;
			StartCoroutine(TimeOut());
		}
	}

	IEnumerator ChangeCarAnimation(Collider other)
	{
		AutoFade.FadeForFun(999, 1f, 0f, Color.white);
		// The swap happens 0.9 s after the first fade starts.
		yield return new WaitForSeconds(0.9f);
		PlayerManager.ResetColorAndLivery();
		PlayerManager.SetSelectedCar( CAR_INDEX );
		// activate the new position
		SpawnPosition.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		PlayRandomSound();
        WorldManager.playerManager.RefreshPlayer();
        // Reapplies quality settings, which look up the trail renderers under the object named
        // Wheels again after the car changed.
        GameObject.Find("Camera Main").GetComponent<CameraQualitySettings>().LoadSettings();
		// deactivate the spawn position
		SpawnPosition.SetActive(false);
		AutoFade.FadeForFun(999, 0f, 1f, Color.white);
	}


	void PlayRandomSound()
	{
		// The integer Range excludes its upper bound, so choice is 0 or 1, each about half the
		// time.
		int choice = UnityEngine.Random.Range(0, 2);
		if (choice == 0)
		{
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.CAR_SELECT1);
		}
		else
		{
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.CAR_SELECT2);
		}
	}

	IEnumerator TimeOut()
	{
		yield return new WaitForSeconds(3.0f);
		isTimedOut = false;
	}

}

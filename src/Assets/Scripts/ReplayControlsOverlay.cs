/*
 * Shows or hides a child Canvas holding the replay controls and tracks visibility in isActive.
 * Initialization is lazy, so Enable and Disable work even if called before Start.
 */
using UnityEngine;

public class ReplayControlsOverlay : MonoBehaviour
{
	private Canvas ReplayScreen;
	private bool isActive;

	void Start ()
	{
		CheckInitialized();
	}

	private void Init ()
	{
		ReplayScreen = transform.GetComponentInChildren<Canvas>();
		isActive = false;
		// Starts hidden.
		ReplayScreen.enabled = isActive;
	}

	public void Toggle ()
	{
		if (isActive)
		{
			Disable();
		}
		else 
		{
			Enable();
		}
	}
	
	public void Disable ()
	{
		if (isActive)
		{
			CheckInitialized();
			ReplayScreen.enabled = false;
			isActive = !isActive;
		}
	}
	
	public void Enable ()
	{
		if (!isActive)
		{
			CheckInitialized();
			ReplayScreen.enabled = true;
			isActive = !isActive;
		}
	}

	private void CheckInitialized()
	{
		if (ReplayScreen == null)
		{
			Init();
		}
	}
}

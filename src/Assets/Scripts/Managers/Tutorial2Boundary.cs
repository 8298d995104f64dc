/*
 * Boundary trigger that saves WORLD_TUTORIAL_2 as the current world when a car enters.
 */
using UnityEngine;

public class Tutorial2Boundary : WorldBoundary
{
	#region Member Functions

	public Tutorial2Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_TUTORIAL_2;
	}

	#endregion
}

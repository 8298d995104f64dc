/*
 * Boundary trigger that saves WORLD_1 as the current world when a car enters.
 */
using UnityEngine;

public class World1Boundary : WorldBoundary
{
	#region Member Functions

	public World1Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_1;
	}

	#endregion
}

/*
 * Boundary trigger that saves WORLD_5, if unlocked, as the current world on car entry.
 */
using UnityEngine;

public class World5Boundary : WorldBoundary
{
	#region Member Functions

	public World5Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_5;
	}

	#endregion
}

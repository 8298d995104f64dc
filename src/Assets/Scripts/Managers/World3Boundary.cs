/*
 * Boundary trigger that saves WORLD_3, if unlocked, as the current world on car entry.
 */
using UnityEngine;

public class World3Boundary : WorldBoundary
{
	#region Member Functions

	public World3Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_3;
	}

	#endregion
}

/*
 * Boundary trigger that saves WORLD_2, if unlocked, as the current world on car entry.
 */
using UnityEngine;

public class World2Boundary : WorldBoundary
{
	#region Member Functions

	public World2Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_2;
	}

	#endregion
}

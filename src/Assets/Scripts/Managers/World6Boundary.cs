/*
 * Boundary trigger that saves WORLD_6, if unlocked, as the current world on car entry.
 */
using UnityEngine;

public class World6Boundary : WorldBoundary
{
	#region Member Functions

	public World6Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_6;
	}

	#endregion
}

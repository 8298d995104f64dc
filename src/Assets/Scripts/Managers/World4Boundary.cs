/*
 * Boundary trigger that saves WORLD_4, if unlocked, as the current world on car entry.
 */
using UnityEngine;

public class World4Boundary : WorldBoundary
{
	#region Member Functions

	public World4Boundary()
		: base()
	{
	}

	// Use this for initialization
	private void Start()
	{
		currentIndex = PlayerSpawnSingleton.WORLD_4;
	}

	#endregion
}

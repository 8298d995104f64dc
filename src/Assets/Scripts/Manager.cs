/*
 * Empty abstract base class whose constructor does nothing.
 */
using UnityEngine;

public abstract class Manager
{
	#region Member Functions

	public Manager()
	{
	}

	#endregion
}

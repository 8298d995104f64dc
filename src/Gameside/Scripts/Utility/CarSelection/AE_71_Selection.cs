/*
 * Car-selection trigger for car index 4, set before the base Start runs.
 */
using UnityEngine;

public class AE_71_Selection : CarSelection
{
	public override void Start()
	{
		CAR_INDEX = 4;
		base.Start();
	}
}

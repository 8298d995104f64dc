/*
 * Car-selection trigger for car index 2, set before the base Start runs.
 */
using UnityEngine;

public class BMW_Selection : CarSelection
{
	public override void Start()
	{
		CAR_INDEX = 2;
		base.Start();
	}
}

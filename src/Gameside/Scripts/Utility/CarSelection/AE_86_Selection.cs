/*
 * Car-selection trigger for car index 0, set before the base Start runs.
 */
using UnityEngine;

public class AE_86_Selection : CarSelection 
{
	public override void Start()
	{
		CAR_INDEX = 0;
		base.Start();
	}
}

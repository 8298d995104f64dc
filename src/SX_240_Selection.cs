/*
 * Car selection that sets CAR_INDEX to 3 before running the shared base start.
 */
using UnityEngine;

public class SX_240_Selection : CarSelection
{
	public override void Start ()
	{
		CAR_INDEX = 3;
		base.Start ();
	}
}

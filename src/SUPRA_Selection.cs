/*
 * Car selection that sets CAR_INDEX to 1 before running the shared base start.
 */
using UnityEngine;

public class SUPRA_Selection : CarSelection
{
	public override void Start ()
	{
		CAR_INDEX = 1;
		base.Start ();
	}
}

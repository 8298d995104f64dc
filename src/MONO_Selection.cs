/*
 * Selection entry for a car that sets no CAR_INDEX of its own and logs a notice before the base
 * start.
 */
using UnityEngine;

public class MONO_Selection : CarSelection
{
	public override void Start ()
	{
		print ("NOT IMPLEMENTED");
		base.Start ();
	}
}

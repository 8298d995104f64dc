using UnityEngine;

public class MINIVAN_Selection : CarSelection
{
	public override void Start()
	{
		CAR_INDEX = 5;
		base.Start();
	}
}

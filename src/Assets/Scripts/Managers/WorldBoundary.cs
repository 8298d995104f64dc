using UnityEngine;

public abstract class WorldBoundary : MonoBehaviour
{
	#region Member Functions

    private void OnTriggerEnter(Collider other)
	{
        if (other.CompareTag("Car")
            && other.name != "ColliderWall") //dont trigger the event when hitting the car collider attached to the wall, only allow the main collider
        {
            // Uses the index each subclass sets in Start; before that it still holds the default
            // 999.
            PlayerSpawnSingleton.instance.SetCurrentWorld(currentIndex);
        }
    }

	#endregion

	#region Member Variables

	[HideInInspector]
	public int currentIndex = 999; //debug help

	#endregion
}

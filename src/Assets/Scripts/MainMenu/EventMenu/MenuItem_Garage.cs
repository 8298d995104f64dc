/*
 * When a Car enters, stores the sibling PlayerSpawnPosition as the respawn point, stops vibration
 * including any timed coroutines, and fades to scene index 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class MenuItem_Garage : MonoBehaviour
{
	#region Scene Change Triggers
	void OnTriggerEnter(Collider hit)
	{
		if (hit.CompareTag("Car"))
		{
			SavePlayerSpawn();
            VibrationSingleton.instance.ClearVibration();
            AutoFade.LoadLevel(4, 0.9f, 1f, Color.white);
        }
	}

    public void SavePlayerSpawn()
    {
        PlayerSpawnSingleton.instance.SetLevelSpawnLocation(transform.parent.Find("PlayerSpawnPosition").transform);
    }
    #endregion Scene Change Triggers
}

/*
 * Each frame it finds the player through WorldManager, then the level manager, then
 * LoadingManager, converts the rigidbody velocity to the car's local axes, and sets the right
 * motor strength to 0.1 when sideways speed exceeds 4; nothing here lowers it again.
 */
using UnityEngine;
using XInputDotNetPure;

public class PlayerVibration : MonoBehaviour
{

    private GameObject player;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 localVelocity = Vector3.zero;
        if (WorldManager.playerManager != null)
        {
            localVelocity = WorldManager.playerManager.PlayerObject.transform.InverseTransformDirection(WorldManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);
        }
        else if (GameEntryPoint.levelManager != null)
        {
            localVelocity = GameEntryPoint.levelManager.playerManager.PlayerObject.transform.InverseTransformDirection(GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);
        }
        else if (LoadingManager.playerManager != null)
        {
            localVelocity = LoadingManager.playerManager.PlayerObject.transform.InverseTransformDirection(LoadingManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);
        }

        else
        {
            Debug.Log("player is null");
        }
            float localX = Mathf.Abs(localVelocity.x);
        // Both slide directions count, since local x of -5 gives 5; with no player found, velocity
        // stays zero and nothing is set.
        if (localX > 4)
        {
            VibrationSingleton.instance.SetRightMotorStrength(0.1f);
        }

    }
}

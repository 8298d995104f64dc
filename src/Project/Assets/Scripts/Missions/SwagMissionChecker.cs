/*
 * A hidden collectible. Start deactivates it unless the saved value under its swag index key is 1,
 * which is also the default when the key is absent. Start does not call MissionChecker.Start, so
 * label and container setup and the already-unlocked check are skipped. When a car touches it,
 * UnlockingAction plays a bell, vibrates, updates and saves the world's swag mission data, then
 * sparks are spawned and the pickup is deactivated.
 */
using UnityEngine;

public class SwagMissionChecker : MissionChecker
{
    /// <summary>
    /// Save key for this pickup. It is set by each subclass before Start, because the visibility
    /// check reads it.
    /// </summary>
    protected string SWAG_INDEX_CONSTANT;



    public override void Start()
    {
        // The only setup step; base.Start is not called, so textMeshes and containerMeshes stay
        // unset for swag pickups.
        if (!isCurrentSwagVisible())
            gameObject.SetActive(false);
    }

    public override void OnTriggerEnter(Collider other)
    {
        // Same car filter as the spin checker: Car-tagged colliders except one named ColliderWall.
        if (other.CompareTag("Car") && other.name != "ColliderWall")

        {
            Debug.Log("hit swag mission");
            UnlockingAction();
            // Spawns the spark effect at the pickup's position with no rotation, before the pickup
            // is hidden.
            Instantiate(Resources.Load("Prefabs/Particles/SwagSparks"), transform.position, Quaternion.identity);
            // Deactivating stops repeat collection this session; in later sessions the saved index
            // value decides whether Start hides it.
            gameObject.SetActive(false);
        }

    }

    public override void UnlockingAction()
    {
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_2);
        VibrationSingleton.instance.VibrateRightMotor(0.15f, 2.0f);

        // Stays null for an unknown world, and the guard below then skips all mission updates and
        // saving.
        WorldMissionManager world_mission_manager = null;
        switch (WORLD_CONSTANT)
        {
            case Constants.WORLD_1_CONSTANT:
                world_mission_manager = WorldManager.missionManager.world_1_MissionManager;
                break;
            case Constants.WORLD_2_CONSTANT:
                world_mission_manager = WorldManager.missionManager.world_2_MissionManager;
                break;
            case Constants.WORLD_3_CONSTANT:
                world_mission_manager = WorldManager.missionManager.world_3_MissionManager;
                break;
            case Constants.WORLD_4_CONSTANT:
                world_mission_manager = WorldManager.missionManager.world_4_MissionManager;
                break;
            case Constants.WORLD_5_CONSTANT:
                world_mission_manager = WorldManager.missionManager.world_5_MissionManager;
                break;
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                break;

        }
        //increment mission count and swag
        if (world_mission_manager != null)
        {
            // Order: increment the mission count, mark this index, save the swag mission data,
            // then SaveGame.Save. Start reads SWAG_INDEX_CONSTANT through SaveGame, so what
            // UnlockSwagIndexMission stores there decides visibility next time.
            world_mission_manager.IncrementSwagMission(MISSION_CONSTANT);
            world_mission_manager.UnlockSwagIndexMission(SWAG_INDEX_CONSTANT);
            world_mission_manager.SaveSwagMissions();
            SaveGame.Save();
        }


    }

    bool isCurrentSwagVisible()
    {
        // A missing key falls back to 1, so a pickup shows until some other value is saved under
        // its index key.
        if (SaveGame.GetInt(SWAG_INDEX_CONSTANT, 1) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Implements the abstract check, but this class's Start never calls it; only code that calls
    /// it directly uses it.
    /// </summary>
    public override bool isThisMissionUnlocked()
    {
        switch (WORLD_CONSTANT)
        {
            case Constants.WORLD_1_CONSTANT:
                return WorldManager.missionManager.world_1_MissionManager.isSwagMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_2_CONSTANT:
                return WorldManager.missionManager.world_2_MissionManager.isSwagMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_3_CONSTANT:
                return WorldManager.missionManager.world_3_MissionManager.isSwagMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_4_CONSTANT:
                return WorldManager.missionManager.world_4_MissionManager.isSwagMissionUnlocked(MISSION_CONSTANT);
                
            case Constants.WORLD_5_CONSTANT:
                return WorldManager.missionManager.world_5_MissionManager.isSwagMissionUnlocked(MISSION_CONSTANT);
                
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                return false;
                
        }
    }
}

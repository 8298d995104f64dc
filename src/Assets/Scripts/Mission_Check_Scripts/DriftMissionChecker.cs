/*
 * Mission that completes the moment the car enters its trigger sliding sideways faster than 8,
 * judged from a single sample taken on entry. UnlockingAction and isThisMissionUnlocked route to
 * the mission manager of WORLD_CONSTANT's world, with one switch case for each of worlds 1 to 5.
 */
using UnityEngine;

public class DriftMissionChecker : MissionChecker
{
    // Method to call upon collision of player with track
    public override void OnTriggerEnter(Collider other)
    {
        // The unlocked check comes first, so a completed mission does no further work on entry;
        // colliders named ColliderWall are ignored.
        if (isThisMissionUnlocked() == false && other.CompareTag ("Car") && other.name != "ColliderWall") 
        {
            // The velocity comes from the player object's rigidbody, not the entering collider,
            // and is rotated into its local frame so x is sideways speed. A local velocity of (9,
            // 0, 20) passes and (6, 0, 20) does not, whatever the forward speed.
            Vector3 relativeVelocity = WorldManager.playerManager.PlayerObject.transform.InverseTransformDirection(WorldManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);
            float driftX = Mathf.Abs(relativeVelocity.x);

            if (driftX > 8.0f)
            {
                Debug.Log("mission completed : " + MISSION_CONSTANT);
                UnlockingAction();
                StartCoroutine(FadeOutText());
            }
        }
    }

    public override void UnlockingAction()
	{
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.MISSION_COMPLETE);

		// Unknown worlds only log, and isThisMissionUnlocked reports them as locked, so each
		// qualifying entry replays the sound without storing anything.
		switch (WORLD_CONSTANT)
		{
			case Constants.WORLD_1_CONSTANT:
				WorldManager.missionManager.world_1_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_2_CONSTANT:
				WorldManager.missionManager.world_2_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_3_CONSTANT:
				WorldManager.missionManager.world_3_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_4_CONSTANT:
				WorldManager.missionManager.world_4_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_5_CONSTANT:
				WorldManager.missionManager.world_5_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
				break;
			default:
				Debug.Log("unknown WORLD_CONSTANT");
				break;
		}
	}

	public override bool isThisMissionUnlocked()
    {
        switch (WORLD_CONSTANT)
		{
			case Constants.WORLD_1_CONSTANT:
				return WorldManager.missionManager.world_1_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_2_CONSTANT:
				return WorldManager.missionManager.world_2_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_3_CONSTANT:
				return WorldManager.missionManager.world_3_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_4_CONSTANT:
				return WorldManager.missionManager.world_4_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_5_CONSTANT:
				return WorldManager.missionManager.world_5_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
			default:
				Debug.Log("unknown WORLD_CONSTANT");
				return false;
		}
    }
}

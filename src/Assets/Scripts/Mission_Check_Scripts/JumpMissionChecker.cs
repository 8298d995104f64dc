/*
 * Mission that completes as soon as a Car-tagged collider not named ColliderWall enters its
 * trigger while the mission is still locked; there is no speed or height check. Unlocking plays
 * the mission-complete sound and records the jump mission in the mission manager for
 * WORLD_CONSTANT's world, and the same per-world switch answers whether it is already unlocked.
 */
using UnityEngine;

public class JumpMissionChecker : MissionChecker
{
    // Method to call upon entering Collider OF JUMP MISSION tile ONLY
    // this is upon intersection with player
    public override void OnTriggerEnter(Collider other)
    {
        if (isThisMissionUnlocked() == false && other.CompareTag("Car") && other.name != "ColliderWall")
        {
            // The unlock is recorded before the text fade starts; for worlds 1 to 5 that depends
            // on the mission manager reporting it, and later entries are then skipped by the check
            // above.
            UnlockingAction();
            StartCoroutine(FadeOutText());
        }       
    }

	public override void UnlockingAction()
	{
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.MISSION_COMPLETE);

		// Worlds outside 1 to 5 fall to the default case: the sound plays and nothing is stored.
		// Because isThisMissionUnlocked always reports them as locked, every entry repeats this.
		switch (WORLD_CONSTANT)
		{
			case Constants.WORLD_1_CONSTANT:
				WorldManager.missionManager.world_1_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_2_CONSTANT:
				WorldManager.missionManager.world_2_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_3_CONSTANT:
				WorldManager.missionManager.world_3_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_4_CONSTANT:
				WorldManager.missionManager.world_4_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
				break;
			case Constants.WORLD_5_CONSTANT:
				WorldManager.missionManager.world_5_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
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
				return WorldManager.missionManager.world_1_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_2_CONSTANT:
				return WorldManager.missionManager.world_2_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_3_CONSTANT:
				return WorldManager.missionManager.world_3_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_4_CONSTANT:
				return WorldManager.missionManager.world_4_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
			case Constants.WORLD_5_CONSTANT:
				return WorldManager.missionManager.world_5_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
			default:
				Debug.Log("unknown WORLD_CONSTANT");
				return false;
		}
    }
}

/*
 * Sends a car that enters this trigger back to a reset point. Start takes the trigger's first
 * child as that point. OnTriggerEnter finds the player object through whichever manager is
 * available, and the PutPlayerBack coroutine fades the screen, moves the car and stops it. The
 * playSplashSound flag controls the splash sound, the splash particles and the fell-into-water
 * stat. The event-challenge notification fires on every qualifying entry.
 */
using System.Collections;

using UnityEngine;

public class OutOfBoundsReset : MonoBehaviour
{
	private Transform placeToPutPlayer;

	private GameObject player;

	public bool playSplashSound = true;

	private void Start()
	{
		// Child 0 is the reset point; if the trigger has no children, only an error is logged.
		if (transform.childCount >= 1)
		{
			this.placeToPutPlayer = transform.GetChild(0);
		}
		else
		{
			Debug.Log("ERROR: NO OUT OF BOUNDS RESET POSITION");
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Car") && other.gameObject.name != "ColliderWall")
		{
			print("out of bounds");
            if (WorldManager.playerManager != null) {
                this.player = WorldManager.playerManager.PlayerObject;
            } else if (GameEntryPoint.levelManager != null) {
                this.player = GameEntryPoint.levelManager.playerManager.PlayerObject;
            }
			// A kinematic rigidbody skips the reset, but the stat and the challenge notification
			// below still run.
			if (!this.player.GetComponent<Rigidbody>().isKinematic)
			{
				StartCoroutine(PutPlayerBack(other));
			}
            if (this.playSplashSound)
            {
                IncrementAchievement();
            }
			EventChallengeManager.Instance().NotifyFellIntoWater();
		}
	}

    private void IncrementAchievement()
    {
        // Entries during replay playback do not count toward the stat, so watching a replay never
        // increments it.
        if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback)
        {
            Platform.Get().IncrementStat(GameStatNames.FellIntoWaterCount, 1);
        }
    }

	private IEnumerator PutPlayerBack(Collider other)
	{
        if(this.playSplashSound)
        {
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.WATERSPLASH);
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Particles/WaterSplash"), other.transform.position, Quaternion.identity);
        }
        AutoFade.FadeForFun(999, 1f, 0f, Color.white);
		yield return new WaitForSeconds(1f);
		// The car is placed 0.5 units above the reset point while the screen is faded. Only its
		// yaw is kept so it sits upright: euler angles (30, 90, 10) become (0, 90, 0).
		this.player.transform.position = new Vector3(this.placeToPutPlayer.position.x, this.placeToPutPlayer.position.y + 0.5f, this.placeToPutPlayer.position.z);
		this.player.transform.eulerAngles = new Vector3(0f, this.player.transform.eulerAngles.y, 0f);
		this.player.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		this.player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		AutoFade.FadeForFun(999, 0f, 1f, Color.white);
		yield break;
	}
}

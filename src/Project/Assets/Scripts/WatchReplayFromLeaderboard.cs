/*
 * Starts a leaderboard replay for a row index when WatchReplay is called, playing the select sound
 * on success and the clipping-point sound when that row has no replay. Its GameObject also serves
 * as the leaderboard's entries parent, which is hidden while a status message shows.
 */
using UnityEngine;

public class WatchReplayFromLeaderboard : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void WatchReplay (int index)
	{
		print ("Watch Replay: " + index);
		if (LeaderboardScreenUpdater.Instance ().TryDownloadAndPlayReplay (index)) {
			print("replay exists");
			AudioSingleton.instance.PlaySoundEffect (AudioManagerIndices.AUDIO_SOURCE_GUI_SELECT);
		} else {
			print("replay does NOT exist");
			AudioSingleton.instance.PlaySoundEffect (AudioManagerIndices.AUDIO_SOURCE_CLIPPINGPOINT);
		}
	}
}

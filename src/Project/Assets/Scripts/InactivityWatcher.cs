/*
 * Counts idle time while the splash-screen setting is on, and after 200 seconds with no key press
 * or player-0 stick input it returns to level 1. Update first looks up the SettingsManager on the
 * AudioSingleton object, retrying each frame until it is found. On timeout it closes an active
 * leaderboard screen, resets UIStateCache, saves, notifies PreGameScreen, starts a fading load of
 * level 1, and zeroes the timer.
 */
using UnityEngine;

public class InactivityWatcher : MonoBehaviour
{
	private float elapsedTime;
	/// <summary>
	/// Measured in seconds, because elapsedTime accumulates Time.deltaTime.
	/// </summary>
	private const float INACTIVITY_TIME = 200;

	private SettingsManager settingsManager;

	void Start ()
	{
		print("---------------------Main Menu---------------------");
		elapsedTime = 0;
	}

	void InitSettingsManager(){
		settingsManager = AudioSingleton.instance.gameObject.GetComponent<SettingsManager>();
	}

	void Update ()
	{
		// The lookup frame skips the idle check, so counting starts on the frame after the manager
		// is found.
		if (settingsManager == null) {
			InitSettingsManager ();
			return;
		}

		if (settingsManager.isSplashScreenEnabled () ) {
                //check for activity
                if (Input.anyKey || Mathf.Abs(Rewired.ReInput.players.GetPlayer(0).GetAxis("Vertical")) > 0 || Mathf.Abs(Rewired.ReInput.players.GetPlayer(0).GetAxis("Horizontal")) > 0)
                {
                    elapsedTime = 0;
                } else{
                    elapsedTime += Time.deltaTime;
                }

                if (elapsedTime >= INACTIVITY_TIME){
                    if( LeaderboardScreenUpdater.LeaderboardScreenIsActive ){
                        LeaderboardScreenUpdater leaderboardScreenUpdater = LeaderboardScreenUpdater.Instance();
                        if( leaderboardScreenUpdater ){
                            leaderboardScreenUpdater.OnExitScreen();
                        }
                    }
                    UIStateCache.Reset ();
                    SaveGame.Save();

                    PreGameScreen.NotifyExitingEvent();

                    AutoFade.LoadLevel(1, 0.9f, 1, Color.white);
                    elapsedTime = 0;
                }
		}
	}

}

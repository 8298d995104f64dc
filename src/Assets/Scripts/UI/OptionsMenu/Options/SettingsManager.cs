/*
 * Applies saved settings to the engine and to the music component on the same GameObject. OnEnable
 * sets the quality level, then calls UpdateSettings. UpdateSettings applies vsync again, rereads
 * the splash flag, and enables or stops the music depending on whether the saved music volume is
 * nonzero. Static helpers turn the saved ints into engine calls or floats.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    private const int OFF = 0;
    private const int ON = 1;

    private MusicAudioManager MusicObject;
    private bool isSplashScreenOn;

    void OnEnable()
    {
        print("SettingsManager Initializing...");

        // The argument true allows Unity to apply expensive quality changes at once.
        QualitySettings.SetQualityLevel(SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2), true);
        isSplashScreenOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 1) == 1 ? true : false;

        UpdateSettings();
        print("SettingsManager Initializing - Success");
    }

    public void UpdateSettings()
    {
        SetVsync();

        isSplashScreenOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 1) == 1 ? true : false;
        // Only a volume index of 0 counts as music off; any value from 1 to 10 turns it on.
        bool isMusicOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10) != 0 ? true : false;

        MusicObject = transform.GetComponent<MusicAudioManager>();

        // A child named SongDisplayer is required: if Find returns null, .gameObject throws.
        GameObject songDisplayer = transform.Find("SongDisplayer").gameObject; // --> footer UI

        if (MusicObject != null) 
        { 
            // enabled is written only when it actually changes.
            if (MusicObject.enabled != isMusicOn)
            {
                MusicObject.enabled = isMusicOn;
            }

            if (isMusicOn == false)
            {
                // Runs on every update while the music is off, not only at the moment it is
                // switched off.
                MusicObject.KillAllMusic();
            }

            songDisplayer.SetActive(isMusicOn);
        }
    }

    public static void SetFullscreen()
    {
        bool isFullscreen = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, 1) == 1 ? true : false;

        print("fullscreen: " + isFullscreen);

        int width = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
        int height = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);

        // A 0 in either value means auto, so a saved 0 x 1080 still uses the monitor's current
        // resolution.
        if (width == 0 || height == 0)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, isFullscreen);
        }
        else
        {
            Screen.SetResolution(width, height, isFullscreen);
        }
    }

    public void SetVsync()
    {
        QualitySettings.vSyncCount = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, 0);
    }

    /// <summary>
    /// The division is by 10f to avoid integer division; for example, index 7 returns 0.49.
    /// </summary>
    public static float GetMusicVolume(){
        // the maximum (full temporary background UI music) is 70% of full volume for the whole game
        return SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10) / 10f * 0.7f;
    }


    public static float GetEffectsVolume() {
        // No 0.7 cap here, unlike the music volume: index 7 gives 0.7.
        return SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, 10) / 10f;
    }

    public bool isSplashScreenEnabled()
    {
        return isSplashScreenOn;
    }

}

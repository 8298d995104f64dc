/*
 * Clears the save while keeping chosen groups of values. Each public entry point passes two flags
 * to DoResetAllProgress. That method reads every value it might restore into locals, deletes the
 * save, and writes back only the requested groups. It then saves, resets the UI state cache and
 * fades to another scene. The reads must come before DeleteSave so the locals hold the values from
 * before the reset.
 */
using Rewired;
using Rewired.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Options Menu: reset progress button
/// </summary>
public class ResetProgress : MonoBehaviour
{
    /// <summary>
    /// Keeps completion, car choice, night event unlocks and settings; no other saved value is
    /// written back.
    /// </summary>
    public void ResetFreeRoamAndEvents()
    {
        DoResetAllProgress(true, true);
    }

    /// <summary>
    /// Keeps only the settings; completion, car choice and night event unlocks are not written
    /// back.
    /// </summary>
    public void ResetEverythingExceptSettings()
    {
        DoResetAllProgress(false, true);
    }

    /// <summary>
    /// Writes nothing back after the delete.
    /// </summary>
    public void ResetEverything()
    {
        DoResetAllProgress(false, false);
    }

    /// <summary>
    /// gameCompletion restores the completion flag, car, colour, livery and the five night unlocks.
    /// saveSettings restores the fifteen GAME_SETTINGS_ values read below. Missing keys are read
    /// with a default, so a restore can store a key that was never saved: for example, a missing
    /// difficulty comes back stored as 1.
    /// </summary>
    public static void DoResetAllProgress(bool gameCompletion, bool saveSettings)
    {
        print("RESET ALL PROGRESS");

        //save settings
        int gameSettingsQualityLevel = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2);
        int gameSettingsFullscreen = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, 1);
        int gameSettingsVsync = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, 0);
        int gameSettingsResolutionWidth = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
        int gameSettingsResolutionHeight = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);
        int gameSettingsSplashScreen = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 1);
        int gameSettingsCameraFov = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, 10);
        int gameSettingsMusicVolume = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10);
        int gameSettingsEffectsVolume = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, 10);
        int gameSettingsVibration = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 10);
        int gameSettingsSteeringSensitivity = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, 4);
        int gameSettingsAutomaticTransmission = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, 1);
        int gameSettingsDifficulty = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1);
        int gameSettingsSteerAssist = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, 0);
        int gameSettingsCtrlLayout = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0);

        //save completed game
        int hasCompletedGame = SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0);

        //car choices
        int selectedCar = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR, 0);
        int selectedColor = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR, 0);
        int selectedLivery = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);

        //unlock for night events
        int world_1_night_event_unlocked = SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 0);
        // Each world's night unlock is captured on its own, so all five survive or reset together
        // under gameCompletion.
        int world_2_night_event_unlocked = SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, 0);
        int world_3_night_event_unlocked = SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, 0);
        int world_4_night_event_unlocked = SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, 0);
        int world_5_night_event_unlocked = SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, 0);

        //delete save
        SaveGame.DeleteSave();

        //do we want to save the car choice and game completed
        //also saves night events
        if (gameCompletion)
        {
            SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, hasCompletedGame);
            // Car, colour and livery are tied to the same flag as completion and cannot be kept
            // separately.
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, selectedCar);
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_COLOR, selectedColor);
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, selectedLivery);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, world_1_night_event_unlocked);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, world_2_night_event_unlocked);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, world_3_night_event_unlocked);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, world_4_night_event_unlocked);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, world_5_night_event_unlocked);
        }

        //do we want to save general settings
        if (saveSettings)
        {
            // This only stores the captured settings; no code here applies them to the screen or
            // audio.
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, gameSettingsQualityLevel);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, gameSettingsFullscreen);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, gameSettingsVsync);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, gameSettingsResolutionWidth);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, gameSettingsResolutionHeight);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, gameSettingsSplashScreen);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, gameSettingsCameraFov);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, gameSettingsMusicVolume);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, gameSettingsEffectsVolume);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, gameSettingsVibration);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, gameSettingsSteeringSensitivity);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, gameSettingsAutomaticTransmission);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, gameSettingsDifficulty);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, gameSettingsSteerAssist);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, gameSettingsCtrlLayout);
        }

        //save what we need
        SaveGame.Save();

        //reset UIStateCache.cs
        UIStateCache.Reset();

        //load scene
        AutoFade.LoadLevel(3, 0.9f, 1f, Color.white);
    }
}

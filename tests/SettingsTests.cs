using Host;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The settings screens of the main menu: each option's arrows save its key and apply its effect, now or on
// the car and camera the next scene spawns.
public class SettingsTests : GameTest
{
    [Fact]
    public void MusicAndEffectsVolume()
    {
        OpenMainMenu();
        MusicVolumeOption music = Object.FindObjectOfType<MusicVolumeOption>();
        AudioSource musicSource = GameObject.Find("Singletons").GetComponent<MusicAudioManager>().audio1;

        Press(music.Previous, 4);
        Assert.Equal(6, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME));
        Assert.Equal(0.42f, musicSource.volume, 3);

        Press(music.Previous, 6);
        Assert.False(GameObject.Find("Singletons").GetComponent<MusicAudioManager>().enabled);
        Assert.False(musicSource.isPlaying);
        Assert.Null(GameObject.Find("Singletons/SongDisplayer"));

        music.Next();
        Assert.True(musicSource.isPlaying);
        Assert.Equal(0.07f, musicSource.volume, 3);

        Press(Object.FindObjectOfType<EffectsVolumeOption>().Previous, 3);
        Assert.Equal(7, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME));
        Assert.Equal(0.7f, GameObject.Find("AudioForUI/Click").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.7f, AudioSingleton.instance.GetComponentsInChildren<AudioSource>()[1 + SoundEffectConstants.UI_CLICK].volume, 3);
        AssertNoErrors();
    }

    [Fact]
    public void DisplaySettings()
    {
        OpenMainMenu();

        Object.FindObjectOfType<FullscreenOption>().Previous();
        Object.FindObjectOfType<ResolutionOption>().Previous();
        Assert.False(Screen.fullScreen);
        Assert.Equal(2560, Screen.width);
        Assert.Equal(1440, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT));

        Object.FindObjectOfType<VsyncOption>().Next();
        Assert.Equal(1, QualitySettings.vSyncCount);

        Object.FindObjectOfType<GraphicsOption>().Next();
        Assert.Equal("Good", Label(Object.FindObjectOfType<GraphicsOption>()));
        Object.FindObjectOfType<SplashScreenOption>().Previous();
        Assert.False(GameObject.Find("Singletons").GetComponent<SettingsManager>().isSplashScreenEnabled());
        AssertNoErrors();

        // The next launch starts at the quality chosen and skips the splash.
        Relaunch();
        StartGame();
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { 0, 2 }, ScenesLoaded);
    }

    // Field of view, difficulty and transmission shape the car and camera of the next scene (here the loading screen
    // on the way to the overworld).
    [Theory]
    [InlineData(0, true, 370f, 370f, 6.8f)]
    [InlineData(1, false, 490f, 420f, 5.8f)]
    [InlineData(2, true, 600f, 510f, 4.5f)]
    public void DrivingSettingsShapeTheNextCar(int difficulty, bool manual, float power, float torque, float finalDrive)
    {
        OpenMainMenu();
        Press(Object.FindObjectOfType<CameraFOVOption>().Previous, 4);
        Press(Object.FindObjectOfType<DifficultyOption>().Previous, 1);
        Press(Object.FindObjectOfType<DifficultyOption>().Next, difficulty);
        Press(Object.FindObjectOfType<TransmissionOption>().Previous, manual ? 1 : 0);
        Assert.Equal(difficulty, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY));

        Object.FindObjectOfType<MainMenuNavigation>().GoToOverworld();
        Assert.True(Engine.RunUntil(() => ActiveScene == 2, 300));
        Engine.RunFrames(1);

        Drivetrain drivetrain = LoadingManager.playerManager.PlayerObject.GetComponent<Drivetrain>();
        Assert.Equal(power, drivetrain.maxPower);
        Assert.Equal(torque, drivetrain.maxTorque);
        Assert.Equal(finalDrive, drivetrain.finalDriveRatio);
        Assert.Equal(manual, GameObject.Find("InGameOverlay/Canvas/SafeRegionScale/GearDisplay") != null);
        Assert.Equal(62f, GameObject.Find("Camera").GetComponent<Camera>().fieldOfView);
        AssertNoErrors();
    }

    // A controller's vibration strength and layout: the rumble felt, and the layout's maps loaded now and on later screens.
    [Fact]
    public void ControllerSettings()
    {
        Joystick pad = new Joystick(7, "Pad");
        ReInput.ConnectJoystick(pad);
        OpenMainMenu();

        // The option gives a short rumble at the strength chosen, which the vibration strength then scales.
        Object.FindObjectOfType<VibrationOption>().Previous();
        Engine.RunFrames(1);
        Assert.Equal(9, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION));
        Assert.Equal(0.81f, pad.leftMotorLevel, 3);
        Engine.RunSeconds(1f);
        Assert.Equal(0f, pad.leftMotorLevel);

        Object.FindObjectOfType<ControllerLayoutOption>().Next();
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT));
        Assert.Null(GameObject.Find("Canvas/Controls/Layouts/Layout1"));
        Assert.True(GameObject.Find("Canvas/Controls/Layouts/Layout2") != null);
        // Driving and menu maps take the new layout; the replay map (category 2) stays off outside a replay.
        Assert.Equal(new[] { "0 layout 6", "1 layout 6" }, JoystickMaps(pad));

        UnityEngine.SceneManagement.SceneManager.LoadScene(4);
        Engine.RunFrames(1);
        Assert.Contains("1 layout 6", JoystickMaps(pad));
        AssertNoErrors();
    }

    // The enabled maps of a joystick: category and layout.
    private static string[] JoystickMaps(Joystick pad)
    {
        System.Collections.Generic.List<string> maps = new System.Collections.Generic.List<string>();
        foreach (ControllerMap map in ReInput.players.GetPlayer(0).controllers.maps.loadedMaps)
        {
            if (map.controllerType == ControllerType.Joystick && map.controllerId == pad.id && map.enabled)
            {
                maps.Add(map.categoryId + " layout " + map.layoutId);
            }
        }
        return maps.ToArray();
    }

    private void OpenMainMenu()
    {
        GameHost.Open(3);
        Assert.True(Engine.RunUntil(() => !AutoFade.Fading, 300));
    }

    private static void Press(System.Action arrow, int times)
    {
        for (int i = 0; i < times; i++)
        {
            arrow();
        }
    }

    private static string Label(Option option)
    {
        return option.parentGameobject.transform.Find("Selected/Label").GetComponent<Text>().text;
    }
}

using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J22–J25: free roam (scene 5): worlds and their missions, bridges, signs and gates, the overworld pause screen,
// and the mission rules they rest on. The tests drive the car as the physics would: velocity, wheel slip,
// rotation and trigger messages.
public class FreeRoamTests : GameTest
{
    [Fact]
    public void EnteringLoadsEveryWorldSpawnsInTheSavedWorldPlaysTheCutsceneOnceAndBoundariesFollowUnlocks()
    {
        Saved(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1, PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, 1,
              PlayerPrefsConstants.WORLD_3_COMPLETED_MISSIONS, 1, PlayerPrefsConstants.WORLD_3_MISSION_SPIN_2, 1);
        GameHost.Open(5);
        Assert.Equal(GameObject.Find("SpawnLocations/World2Spawn").transform.position, Car.transform.position);
        Assert.Equal(new[] { "8", "21", "22", "20", "24" }, new[] { 1, 2, 3, 4, 5 }.Select(w => Sign("World" + w + "/MissionDisplay/Text")));
        Assert.Null(GameObject.Find("World3/Missions/World3_Spin_Mission_2/Trigger"));
        Assert.NotNull(GameObject.Find("World3/Missions/World3_Spin_Mission_1/Trigger"));

        // First visit: the master rises and talks until the player has read every line; the car waits.
        Engine.RunSeconds(7f);
        Text cutscene = GameObject.Find("CameraAnimationOverlay/SafeRegionScale/Text").GetComponent<Text>();
        Assert.Equal("Hello my child...", cutscene.text);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        for (int i = 0; i < 14; i++)
        {
            Press(KeyCode.Space);
        }
        Engine.RunSeconds(11f);
        Assert.False(Object.FindObjectOfType<TutorialCutscene>().isAnimating);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);

        // A world's boundary moves the saved world only once that world is unlocked.
        Drive("WorldBoundaries/World3Boundary");
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX));
        Drive("WorldBoundaries/World1Boundary");
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX));

        Relaunch();
        GameHost.Open(5);
        Engine.RunSeconds(2f);
        Assert.Equal(GameObject.Find("SpawnLocations/World1Spawn").transform.position, Car.transform.position);
        Assert.False(Object.FindObjectOfType<TutorialCutscene>().isAnimating);
        Assert.Equal("World 1", GameObject.Find("WorldInfo/WorldLabel").GetComponent<Text>().text);
        AssertNoErrors();
    }

    [Fact]
    public void DriftJumpDonutSpinAndSwagMissionsCompleteSaveAndCount()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);

        Slide(10f);
        Drive("World1/Missions/World1_Drift_Mission_5/Trigger");
        Engine.RunFrames(1);
        Assert.Equal("7", Sign("World1/MissionDisplay/Text"));
        Assert.Equal("missions 1|8", Sign("BonusDisplay/Trick"));
        Drive("World1/Missions/World1_Jump_Mission_2/Trigger");
        Slide(13f);
        Circle("World2/Missions/World2_Donut_Mission_3/Trigger", 200, 2f);
        Circle("World2/Missions/World2_Donut_Mission_9/Trigger", 200, 2f);
        Circle("World2/Missions/World2_Spin_Mission_3/Trigger", 200, 2f);
        for (int i = 1; i <= 5; i++)
        {
            Drive("World1/Missions/World1_Swag_Mission_1_Index_" + i + "/Trigger");
            Engine.RunFrames(1);
            Assert.Equal(i < 5 ? "found " + i + "|5" : "missions 3|8", Sign("BonusDisplay/Trick"));
        }
        Assert.Equal("5", Sign("World1/MissionDisplay/Text"));
        Assert.Equal("18", Sign("World2/MissionDisplay/Text"));

        Relaunch();
        GameHost.Open(5);
        Assert.Equal(3, SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_COMPLETED_MISSIONS));
        Assert.Equal(3, SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_COMPLETED_MISSIONS));
        Assert.Equal("5", Sign("World1/MissionDisplay/Text"));
        Assert.Equal("18", Sign("World2/MissionDisplay/Text"));
        Engine.RunFrames(1);
        Assert.Null(GameObject.Find("World1/Missions/World1_Drift_Mission_5/Trigger"));
        Assert.Null(GameObject.Find("World2/Missions/World2_Spin_Mission_3/Trigger"));
        Assert.Null(GameObject.Find("World1/Missions/World1_Swag_Mission_1_Index_3/Trigger"));
        AssertNoErrors();
    }

    [Fact]
    public void TheLastMissionOfAWorldUnlocksTheNextBehindItsBridgeAndTheBridgeStaysDownAfterAReload()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, PlayerPrefsConstants.WORLD_1_COMPLETED_MISSIONS, 7,
              PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS, 1, PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_CRANE, 1,
              PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_LAMPS, 1, PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_UNDER_DIGGER, 1,
              PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS_JUMP, 1, PlayerPrefsConstants.WORLD_1_MISSION_JUMP_1, 1,
              PlayerPrefsConstants.WORLD_1_MISSION_FIND_HIDDEN_SWAG, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        Animator bridge = GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Bridge").GetComponent<Animator>();
        Assert.NotNull(GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Collider"));

        Drive("World1/Missions/World1_Jump_Mission_2/Trigger");
        Engine.RunFrames(1);
        Assert.Equal("WORLD 1 MISSIONS COMPLETE", Sign("BonusDisplay/Trick"));
        Assert.Equal("0", Sign("World1/MissionDisplay/Text"));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED));

        // The camera flies to the bridge, the bridge comes down, the camera flies back; the car waits meanwhile.
        Engine.RunSeconds(5f);
        Assert.True(WorldManager.isAnimationOrCutsceneRunning);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new[] { "Go" }, bridge.triggers);
        Assert.Null(GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Collider"));
        Engine.RunSeconds(5f);
        Assert.False(WorldManager.isAnimationOrCutsceneRunning);
        Assert.Equal("new car unlocked!", GameObject.Find("EventNotifier/SafeRegionScale/Panel/Label").GetComponent<Text>().text);

        Relaunch();
        GameHost.Open(5);
        Engine.RunFrames(1);
        Assert.Equal(Animator.StringToHash("BridgeDown"), GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Bridge").GetComponent<Animator>().playedStateHash);
        Assert.Null(GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Collider"));
        Assert.NotNull(GameObject.Find("World3/BridgeEntrance/Collider"));
        AssertNoErrors();
    }

    [Fact]
    public void SignsShowChallengesAndNightLocksAGateOpensAfterOneChallengeAndASignTakesTheCarToItsEventAndBack()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, "Drift_Track_1c1", 1, "Drift_Track_1c4", 1, "Drift_Tutorial_1c2", 1,
              PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        Assert.Equal("2|5", Sign("EventSigns/MenuItemDriftTrack1/Challengedisplay"));
        Assert.Null(GameObject.Find("EventSigns/MenuItemMountainDriftTrackNight1/Unlocked"));
        Assert.Equal("3", Sign("EventSigns/MenuItemMountainDriftTrackNight1/Locked/ProgressDisplay"));
        Assert.NotNull(GameObject.Find("EventSigns/MenuItemMountainDriftTrackNight2/Unlocked"));
        Assert.Null(GameObject.Find("EventSigns/MenuItemMountainDriftTrackNight2/Locked"));
        Assert.Equal("0|5", Sign("EventSigns/MenuItemMountainDriftTrackNight2/Challengedisplay"));

        Engine.RunSeconds(3f);
        Assert.Equal(new[] { "Go" }, GameObject.Find("TutorialGates/TutorialObstacleDriftEvent1/Gate").GetComponent<Animator>().triggers);
        Assert.Empty(GameObject.Find("TutorialGates/TutorialObstacleDriftEvent2/Gate").GetComponent<Animator>().triggers);
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.NEW_TUTORIAL_DRIFT_EVENT_1_ANIMATION_PLAYED));

        Drive("EventSigns/MenuItemDriftTrack1/Trigger");
        Assert.True(Engine.RunUntil(() => ActiveScene == 20, 300));
        Assert.Equal(new[] { 5, 2, 20 }, ScenesLoaded.Skip(ScenesLoaded.Count - 3));
        Assert.Equal((int)GameMode.DRIFT_TRACK, SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE));
        Assert.Equal((int)Leaderboard.Drift_Track_1, SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM));

        // Back in free roam the car stands at the sign it left by.
        UnityEngine.SceneManagement.SceneManager.LoadScene(5);
        Engine.RunFrames(1);
        Assert.Equal(GameObject.Find("EventSigns/MenuItemDriftTrack1/PlayerSpawnPosition").transform.position, Car.transform.position);
        AssertNoErrors();
    }

    [Theory]
    [InlineData("EventSigns/MenuItemDriftTutorial/Trigger", 6, (int)GameMode.TUTORIAL_DRIFT_TRACK, (int)Leaderboard.Drift_Tutorial_1)]
    [InlineData("EventSigns/MenuItemSpinTutorial/Trigger", 10, (int)GameMode.TUTORIAL_DRIFT_TRACK, (int)Leaderboard.Driftkhana_Tutorial_2)]
    [InlineData("EventSigns/MenuItem_Gymkhana1/Trigger", 11, (int)GameModeEnum.Gymkhana, (int)Leaderboard.Driftkhana_Track_1)]
    [InlineData("EventSigns/MenuItem_Gymkhana9/Trigger", 19, (int)GameMode.DRIFTKHANA, (int)Leaderboard.Driftkhana_Track_9)]
    [InlineData("EventSigns/MenuItemDriftTrack10/Trigger", 29, (int)GameMode.DRIFT_TRACK, (int)Leaderboard.Drift_Track_10)]
    [InlineData("EventSigns/MenuItemMountainDriftTrack2/Trigger", 31, (int)GameMode.DRIFT_TRACK, (int)Leaderboard.Mountain_Drift_Track_2)]
    [InlineData("EventSigns/MenuItemMountainDriftTrackNight5/Trigger", 38, (int)GameMode.DRIFT_TRACK, (int)Leaderboard.Night_Drift_Track_5)]
    [InlineData("Garage/Trigger", 4, -1, -1)]
    public void EachSignLoadsItsSceneWithItsModeAndBoard(string sign, int scene, int mode, int board)
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, 1,
              PlayerPrefsConstants.GAME_MODE, -1, PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, -1);
        GameHost.Open(5);
        Engine.RunFrames(1);

        Drive(sign);
        Assert.True(Engine.RunUntil(() => ActiveScene == scene, 300));
        Assert.Equal(mode, SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE));
        Assert.Equal(board, SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM));
    }

    // J19, free roam: the overworld pause screen.
    [Fact]
    public void PauseShowsTheWorldsProgressPutsTheCarBackAtTheWorldsStartAndGoesToTheMainMenu()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1,
              PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, 1, PlayerPrefsConstants.WORLD_2_COMPLETED_MISSIONS, 3, "Drift_Track_4c1", 1);
        GameHost.Open(5);
        Engine.RunSeconds(5f);
        Car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
        Engine.RunSeconds(1f);

        Press(KeyCode.Escape);
        Engine.RunSeconds(1f);
        Assert.Equal("World 2", PauseText("WorldLabel"));
        Assert.Equal("3 | 21 missions complete", PauseText("MissionsComplete"));
        Assert.Equal("1 | 25 event challenges complete", PauseText("EventChallengesComplete"));
        Assert.Equal(0.001f, Time.timeScale);

        MenuPauseScreen pause = Object.FindObjectOfType<MenuPauseScreen>();
        pause.ResetCar();
        Engine.RunSeconds(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameObject.Find("SpawnLocations/World2Spawn").transform.position, Car.transform.position);
        Assert.Equal(Vector3.zero, Car.GetComponent<Rigidbody>().velocity);

        Press(KeyCode.Escape);
        Engine.RunSeconds(1f);
        pause.NavigateToMenu();
        Assert.True(Engine.RunUntil(() => ActiveScene == 3, 300));
        Assert.Equal(1f, Time.timeScale);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeavingThePauseScreenByEscOrContinueLetsTheRumbleBack(bool byEscape)
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        Rewired.Joystick pad = new Rewired.Joystick(1, "pad");
        Rewired.ReInput.ConnectJoystick(pad);
        GameHost.Open(5);
        Engine.RunSeconds(5f);
        Press(KeyCode.Escape);
        Engine.RunSeconds(1f);
        if (byEscape)
        {
            Press(KeyCode.Escape);
        }
        else
        {
            Object.FindObjectOfType<MenuPauseScreen>().Continue();
        }
        Engine.RunSeconds(1f);

        VibrationSingleton.instance.VibrateRightMotor(1f, 0.5f);
        Engine.RunFrames(2);
        Assert.Equal(0.5f, pad.rightMotorLevel);
    }

    static GameObject Car { get { return WorldManager.playerManager.PlayerObject; } }

    static Collider CarBody { get { return Car.transform.Find("Body").GetComponent<Collider>(); } }

    static string Sign(string path)
    {
        return GameObject.Find(path).GetComponent<TextMesh>().text;
    }

    static string PauseText(string name)
    {
        return GameObject.Find("OverworldPauseOverlay/Canvas/SafeRegionScale/WorldInfo/" + name).GetComponent<Text>().text;
    }

    static void Drive(string path, string message = "OnTriggerEnter")
    {
        GameObject.Find(path).SendMessage(message, CarBody);
    }

    // The car slides: sideways and forward speed (m/s) in its own frame, every wheel slipping.
    static void Slide(float sideways, float forward = 0f, float slip = 5f)
    {
        Car.GetComponent<Rigidbody>().velocity = Car.transform.right * sideways + Car.transform.forward * forward;
        foreach (Wheel wheel in Car.GetComponent<Axles>().allWheels)
        {
            wheel.slipVelo = slip;
        }
    }

    // The car stays in a mission's zone for some frames, turning by the given degrees each frame, then leaves.
    static void Circle(string path, int frames, float degreesPerFrame)
    {
        GameObject zone = GameObject.Find(path);
        zone.SendMessage("OnTriggerEnter", CarBody);
        for (int i = 0; i < frames; i++)
        {
            Car.transform.rotation = Quaternion.Euler(0f, degreesPerFrame, 0f) * Car.transform.rotation;
            Engine.RunFrames(1);
            zone.SendMessage("OnTriggerStay", CarBody);
        }
        zone.SendMessage("OnTriggerExit", CarBody);
    }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.RunFrames(1);
        Input.SetKey(key, false);
        Engine.RunFrames(1);
    }

    // Progress kept from an earlier session: key, value pairs saved, then a new launch.
    void Saved(params object[] keysAndValues)
    {
        StartGame();
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            SaveGame.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
        }
        SaveGame.Save();
        Relaunch();
    }
}

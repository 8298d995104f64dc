using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Free roam (scene 5): worlds and their missions, bridges, signs and gates, the overworld
// pause screen, airtime, the tutorial area and the landing boxes, and the mission rules they rest on. The tests drive
// the car as the physics would: velocity, wheel slip, rotation and trigger messages.
public class FreeRoamTests : GameTest
{
    // Every world's missions and signs loaded, the car in the saved world, the cutscene on the first visit only.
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
        Assert.Equal("World 1", PauseText("WorldLabel"));
        AssertNoErrors();
    }

    // With the five missions nothing registered: drift 5 and jump 2 of world 1, spin 3
    // and donuts 3 and 9 of world 2.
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

    // The world's message kept, the bridge comes down, a new car is announced.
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
        bridge = GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Bridge").GetComponent<Animator>();
        Assert.Equal(Animator.StringToHash("BridgeDown"), bridge.playedStateHash);
        Assert.Null(GameObject.Find("DriftkhanaTutorial/BridgeEntrance/Collider"));
        Assert.NotNull(GameObject.Find("World3/BridgeEntrance/Collider"));
        AssertNoErrors();
    }

    // The last world: its last mission completes the game, saved, with Master Drifter on GOG; the garage then
    // offers the sixth car, the minivan.
    [Fact]
    public void TheLastMissionOfWorld5CompletesTheGame()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, PlayerPrefsConstants.WORLD_5_IS_UNLOCKED, 1,
              PlayerPrefsConstants.WORLD_5_COMPLETED_MISSIONS, 23);
        GameHost.Open(5);
        Engine.RunFrames(1);

        Drive("World5/Missions/World5_Jump_Mission_1/Trigger");
        Engine.RunSeconds(10f);
        Assert.Equal("WORLD 5 MISSIONS COMPLETE", Sign("BonusDisplay/Trick"));
        Assert.True(Achieved(GameAchievementNames.MasterDrifer));

        Relaunch();
        GameHost.Open(4);
        Engine.RunFrames(1);
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME));
        Assert.Equal(PlayerManager.GetCurrentCarString(PlayerManager.MINIVAN), Object.FindObjectOfType<CarSelectOptions>().stringList.Last());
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

    // Each kind of sign, from the tutorials to the night events and the garage, with its scene and the mode and board
    // the event runs with (the sign's, or the one the level initializer sets: mountain 2, night 5); the tutorial
    // area's signs to the first drift track and driftkhana.
    [Theory]
    [InlineData("TutorialArea/TutorialMenuItemDriftTrack1/Trigger", 20, (int)GameMode.DRIFT_TRACK, (int)Leaderboard.Drift_Track_1)]
    [InlineData("TutorialArea/TutorialMenuItemDriftkhana1/Trigger", 11, (int)GameMode.DRIFTKHANA, (int)Leaderboard.Driftkhana_Track_1)]
    [InlineData("EventSigns/MenuItemDriftTutorial/Trigger", 6, (int)GameMode.TUTORIAL_DRIFT_TRACK, (int)Leaderboard.Drift_Tutorial_1)]
    [InlineData("EventSigns/MenuItemSpinTutorial/Trigger", 10, (int)GameMode.TUTORIAL_DRIFT_TRACK, (int)Leaderboard.Driftkhana_Tutorial_2)]
    [InlineData("EventSigns/MenuItem_Gymkhana1/Trigger", 11, (int)GameModeEnum.Gymkhana, (int)Leaderboard.Driftkhana_Track_1)]
    [InlineData("EventSigns/MenuItem_Gymkhana9/Trigger", 19, (int)GameMode.DRIFTKHANA, (int)Leaderboard.Driftkhana_Track_9)]
    [InlineData("EventSigns/MenuItemDriftTrack10/Trigger", 29, (int)GameMode.DRIFT_TRACK, (int)Leaderboard.Drift_Track_10)]
    [InlineData("EventSigns/MenuItemMountainDriftTrack2/Trigger", 31, (int)GameMode.MODE_GYMKHANA_MOUNTAIN, (int)Leaderboard.Mountain_Drift_Track_2)]
    [InlineData("EventSigns/MenuItemMountainDriftTrackNight5/Trigger", 38, (int)GameMode.MODE_NIGHT_DRIFT, (int)Leaderboard.Night_Drift_Track_5)]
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
        AssertNoErrors();
    }

    // A sign records its own track as it sends the car to its event.
    [Theory]
    [InlineData("EventSigns/MenuItemDriftTrack2/Trigger", "Osaka")]
    [InlineData("EventSigns/MenuItemDriftTrack3/Trigger", "Nagoya")]
    [InlineData("EventSigns/MenuItemDriftTrack4/Trigger", "Yokohama")]
    [InlineData("EventSigns/MenuItem_Gymkhana5/Trigger", "Fukuoka")]
    public void ASignRecordsItsOwnTrack(string sign, string track)
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);

        Drive(sign);
        Assert.Equal(track, sign.Contains("Gymkhana") ? LevelData.getGymkhanaTrackString() : LevelData.getDriftTrackString());
        AssertNoErrors();
    }

    // Time in the air counts toward Hoon Airlines; the camera's high-pass filter comes on 0.4 s after take-off and
    // goes off on landing; an arrow key turns the car in the air only. An event car's controller is off.
    [Fact]
    public void AirtimeFiltersTheSoundLetsTheArrowsTurnTheCarAndEarnsHoonAirlinesOnlyInFreeRoam()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        AudioHighPassFilter filter = Camera.main.GetComponent<AudioHighPassFilter>();
        Rigidbody body = Car.GetComponent<Rigidbody>();
        body.velocity = new Vector3(0f, 2f, 0f);
        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.RunFrames(2);
        Assert.Equal(Vector3.zero, body.angularVelocity);

        Airborne(Car, true);
        Engine.RunSeconds(0.3f);
        Assert.False(filter.enabled);
        Assert.True(body.transform.InverseTransformDirection(body.angularVelocity).z > 0f);
        Input.SetKey(KeyCode.LeftArrow, false);
        body.velocity = Vector3.zero;
        Engine.RunSeconds(0.2f);
        Assert.True(filter.enabled);
        Assert.InRange(AirborneSeconds, 0.45f, 0.55f);
        Airborne(Car, false);
        Engine.RunSeconds(1f);
        Assert.False(filter.enabled);
        Assert.InRange(AirborneSeconds, 0.45f, 0.55f);

        Airborne(Car, true);
        Engine.RunSeconds(120f);
        Assert.True(Achieved(GameAchievementNames.HoonAirlines));

        UnityEngine.SceneManagement.SceneManager.LoadScene(20);
        Engine.RunFrames(2);
        GameObject eventCar = GameEntryPoint.levelManager.playerManager.PlayerObject;
        Assert.False(eventCar.GetComponent<AirborneController>().enabled);
        float airborne = AirborneSeconds;
        Airborne(eventCar, true);
        Engine.RunSeconds(1f);
        Assert.Equal(airborne, AirborneSeconds);
        AssertNoErrors();
    }

    // The tutorial area's difficulty choosers, of which only the car sets one.
    [Fact]
    public void DrivingThroughADifficultySavesItGivesTheCarItsDrivetrainAndUnderlinesIt()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        Assert.Equal(new[] { false, true, false }, Underlined());

        GameObject.Find("TutorialArea/Difficulty0").SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<BoxCollider>());
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1));
        Assert.Equal(new[] { false, true, false }, Underlined());

        Drive("TutorialArea/Difficulty0");
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1));
        Assert.Equal(370f, Car.GetComponent<Drivetrain>().maxPower);
        Assert.Equal(1, Played("carselect1"));
        Assert.Equal(new[] { true, false, false }, Underlined());
        AssertNoErrors();
    }

    // Each landing box plays its material's sound.
    [Fact]
    public void EachLandingBoxPlaysItsMaterialsSound()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        Drive("Boxes/Metal");
        Drive("Boxes/Wood");
        Drive("Boxes/Wood");
        Drive("Boxes/Plastic");
        Drive("Boxes/Plastic");
        Drive("Boxes/Plastic");
        Assert.Equal(new[] { 1, 2, 3 }, new[] { "bell_low", "bell_med", "bell_high" }.Select(Played));
        AssertNoErrors();
    }

    // A score pick-up of either kind the car touches plays its sound, is counted and goes away.
    [Fact]
    public void AScorePickUpOfEitherKindIsCountedAndGoesAway()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        // Unity names the object with the rigidbody (the car, tagged Player) as what the pick-up collided with.
        Collision touch = new Collision { collider = Car.AddComponent<BoxCollider>() };
        GameObject pickUp = new GameObject("ScorePickUp");
        pickUp.AddComponent<ScorePickUp>();
        GameObject pickUpMono = new GameObject("ScorePickUpMono");
        pickUpMono.AddComponent<ScorePickUpMono>();

        pickUp.SendMessage("OnCollisionEnter", touch);
        pickUpMono.SendMessage("OnCollisionEnter", touch);
        Engine.RunFrames(1);

        Assert.Equal(2, ProgressionManager.instance.scorePickUpCount);
        Assert.True(pickUp == null);
        Assert.False(pickUpMono.activeSelf);
        Assert.Equal(2, Played("bass_bump_1"));
        AssertNoErrors();
    }

    // Free roam: the overworld pause screen.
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

    // Reset car with no car left in the world makes a new one where the car started.
    [Fact]
    public void ResetCarMakesANewCarWhenThereIsNone()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunSeconds(5f);
        Vector3 start = Car.transform.position;
        Object.Destroy(Car);
        Engine.RunFrames(1);

        Press(KeyCode.Escape);
        Engine.RunSeconds(1f);
        Object.FindObjectOfType<MenuPauseScreen>().ResetCar();
        Engine.RunSeconds(2f);
        Assert.True(Car != null);
        Assert.Equal(start, Car.transform.position);
        Engine.Errors.Clear();
        Engine.RunSeconds(1f);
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
        AssertNoErrors();
    }

    // Mission rules: a drift sign wants more than 8 m/s sideways; a finished mission counts once.
    [Theory]
    [InlineData(9f, 0f, 1)]
    [InlineData(-9f, 5f, 1)]
    [InlineData(7f, 0f, 0)]
    [InlineData(0f, 30f, 0)]
    public void ADriftSignCountsOnlyASidewaysPass(float sideways, float forward, int counted)
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);

        Slide(sideways, forward);
        Drive("World1/Missions/World1_Drift_Mission_1/Trigger");
        Drive("World1/Missions/World1_Jump_Mission_1/Trigger");
        Drive("World1/Missions/World1_Jump_Mission_1/Trigger");
        Assert.Equal(counted + 1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_COMPLETED_MISSIONS));
        Assert.Equal(counted, SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_MISSION_DRIFT_BETWEEN_CONTAINERS));
        AssertNoErrors();
    }

    // Donut and spin zones turn their progress as the car turns (up to 2 degrees a frame) only while the car slides: a
    // wheel slipping over 3 m/s at over 12 m/s (|sideways| + |forward|; 8 m/s stays under it at any heading) for a
    // donut, a wheel slipping over 2 m/s at any speed for a spin. A car sliding without turning turns nothing.
    [Theory]
    [InlineData("World2/Missions/World2_Donut_Mission_1", 5f, 13f, 2f, "49%")]
    [InlineData("World2/Missions/World2_Donut_Mission_1", 3f, 13f, 2f, "0%")]
    [InlineData("World2/Missions/World2_Donut_Mission_1", 5f, 8f, 2f, "0%")]
    [InlineData("World2/Missions/World2_Donut_Mission_1", 5f, 13f, 0f, "0%")]
    [InlineData("World2/Missions/World2_Spin_Mission_1", 3f, 0f, 2f, "49%")]
    [InlineData("World2/Missions/World2_Spin_Mission_1", 2f, 0f, 2f, "0%")]
    [InlineData("World2/Missions/World2_Spin_Mission_1", 3f, 0f, 0f, "0%")]
    public void AZoneTurnsItsProgressOnlyWhileTheCarSlides(string zone, float slip, float speed, float degrees, string progress)
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);

        Slide(speed, 0f, slip);
        Circle(zone + "/Trigger", 90, degrees);
        Assert.Equal(progress, Sign(zone + "/Progress"));
        AssertNoErrors();
    }

    // A donut's progress waits for the car to come back, and is lost in a crash over 7 m/s.
    [Fact]
    public void DonutProgressIsKeptBetweenVisitsAndLostInAHardCrash()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        const string zone = "World2/Missions/World2_Donut_Mission_1";

        Slide(13f);
        Circle(zone + "/Trigger", 90, 2f);
        Engine.RunSeconds(2f);
        Circle(zone + "/Trigger", 30, 2f);
        Assert.Equal("66%", Sign(zone + "/Progress"));

        GameObject trigger = GameObject.Find(zone + "/Trigger");
        trigger.SendMessage("OnCollisionEnter", new Collision { collider = CarBody, relativeVelocity = new Vector3(6f, 0f, 0f) });
        Circle(zone + "/Trigger", 10, 2f);
        Assert.Equal("71%", Sign(zone + "/Progress"));
        trigger.SendMessage("OnCollisionEnter", new Collision { collider = CarBody, relativeVelocity = new Vector3(8f, 0f, 0f) });
        Circle(zone + "/Trigger", 1, 2f);
        Assert.Equal("0%", Sign(zone + "/Progress"));
        AssertNoErrors();
    }

    // Swag: each find hides that piece for good; the count is kept across sessions; the fifth find is the mission.
    [Fact]
    public void SwagFoundStaysFoundAndTheFifthCompletesTheMission()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        Drive("World3/Missions/World3_Swag_Mission_1_Index_2/Trigger");
        Drive("World3/Missions/World3_Swag_Mission_1_Index_4/Trigger");

        Relaunch();
        GameHost.Open(5);
        Engine.RunFrames(1);
        Assert.Null(GameObject.Find("World3/Missions/World3_Swag_Mission_1_Index_2/Trigger"));
        Assert.Equal(2, SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_MISSION_FIND_HIDDEN_SWAG_PROGRESS));
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_COMPLETED_MISSIONS));
        foreach (int piece in new[] { 1, 3, 5 })
        {
            Drive("World3/Missions/World3_Swag_Mission_1_Index_" + piece + "/Trigger");
        }
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_MISSION_FIND_HIDDEN_SWAG));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_COMPLETED_MISSIONS));
        Assert.Equal("22", Sign("World3/MissionDisplay/Text"));
        AssertNoErrors();
    }

    // The car starts in the saved world if it is unlocked, else in world 1; a new player starts at the drift tutorial.
    [Theory]
    [InlineData(3, 1, "World4Spawn", "World 4")]
    [InlineData(3, 0, "World1Spawn", "World 1")]
    [InlineData(-1, 0, "Tutorial1Spawn", "Drift Tutorial")]
    [InlineData(7, 0, "Tutorial2Spawn", "Driftkhana Tutorial")]
    public void TheCarStartsInTheSavedWorldOnlyIfItIsUnlocked(int savedWorld, int unlocked, string spawn, string label)
    {
        object[] progress = { PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, unlocked,
                              PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, savedWorld };
        Saved(savedWorld >= 0 ? progress : progress.Take(4).ToArray());
        GameHost.Open(5);
        Engine.RunFrames(1);
        Assert.Equal(GameObject.Find("SpawnLocations/" + spawn).transform.position, Car.transform.position);
        Assert.Equal(label, PauseText("WorldLabel"));
        AssertNoErrors();
    }

    [Theory]
    [InlineData(8, 0, "all missions complete", "0 | 15 event challenges complete")]
    [InlineData(2, 15, "2 | 8 missions complete", "all event challenges complete")]
    public void TheWorldInfoSaysWhenEverythingIsComplete(int missions, int challenges, string missionText, string challengeText)
    {
        List<object> progress = new List<object> { PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1,
            PlayerPrefsConstants.PLAYER_PREFS_CURRENT_WORLD_INDEX, 0, PlayerPrefsConstants.WORLD_1_COMPLETED_MISSIONS, missions };
        foreach (string board in new[] { "Drift_Track_1", "Drift_Track_5", "Night_Drift_Track_1" }.Take(challenges / 5))
        {
            progress.AddRange(new object[] { board + "c1", 1, board + "c2", 1, board + "c3", 1, board + "c4", 1, board + "c5", 1 });
        }
        Saved(progress.ToArray());
        GameHost.Open(5);
        Engine.RunFrames(1);
        Assert.Equal(missionText, PauseText("MissionsComplete"));
        Assert.Equal(challengeText, PauseText("EventChallengesComplete"));
        AssertNoErrors();
    }

    // A locked night event's sign counts the world's event challenges still needed.
    [Theory]
    [InlineData(4, "1", "challenge")]
    [InlineData(0, "5", "challenges")]
    public void ALockedNightSignCountsTheChallengesLeft(int complete, string left, string word)
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, "Drift_Track_5c1", complete > 0 ? 1 : 0, "Drift_Track_5c2", complete > 1 ? 1 : 0,
              "Drift_Track_5c3", complete > 2 ? 1 : 0, "Drift_Track_5c4", complete > 3 ? 1 : 0);
        GameHost.Open(5);
        Engine.RunFrames(1);
        string nl = System.Environment.NewLine;
        Assert.Equal(left, Sign("EventSigns/MenuItemMountainDriftTrackNight1/Locked/ProgressDisplay"));
        Assert.Equal("event" + nl + word + nl + "left", Sign("EventSigns/MenuItemMountainDriftTrackNight1/Locked/Label"));
        Assert.Null(GameObject.Find("EventSigns/MenuItemMountainDriftTrackNight1/Challengedisplay"));
        AssertNoErrors();
    }

    // A gate goes up as the car comes and down once it has gone, each move finishing before the next.
    [Fact]
    public void AGateRisesForTheCarAndFallsAfterItOnceRisen()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        Engine.RunFrames(1);
        Animation gate = GameObject.Find("Garage/Gate").GetComponent<Animation>();

        Drive("Garage/Gate");
        Engine.RunFrames(1);
        Drive("Garage/Gate", "OnTriggerExit");
        Engine.RunFrames(1);
        Assert.True(gate.isPlaying);
        Assert.Equal(1f, gate["Default Take"].speed);
        Engine.RunSeconds(1f);
        Assert.True(gate.isPlaying);
        Assert.Equal(-1f, gate["Default Take"].speed);
        Engine.RunSeconds(1f);
        Assert.False(gate.isPlaying);
        AssertNoErrors();
    }

    // A tutorial gate opened once stands open at the next visit without playing again.
    [Fact]
    public void AnOpenedTutorialGateStandsOpenAfterAReload()
    {
        Saved(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1, "Driftkhana_Tutorial_1c1", 1);
        GameHost.Open(5);
        Engine.RunSeconds(4f);
        Assert.Equal(new[] { "Go" }, GameObject.Find("TutorialGates/TutorialObstacleDriftkhanaEvent1/Gate").GetComponent<Animator>().triggers);

        Relaunch();
        GameHost.Open(5);
        Engine.RunSeconds(4f);
        Animator gate = GameObject.Find("TutorialGates/TutorialObstacleDriftkhanaEvent1/Gate").GetComponent<Animator>();
        Assert.Empty(gate.triggers);
        Assert.Equal(Animator.StringToHash("TutorialObstacle"), gate.playedStateHash);
        Assert.Equal("1", Sign("TutorialGates/TutorialObstacleDriftkhanaEvent1/NumberCompleted"));
        AssertNoErrors();
    }

    static GameObject Car { get { return WorldManager.playerManager.PlayerObject; } }

    static float AirborneSeconds { get { return Galaxy.Api.GalaxyInstance.Stats().GetStatFloat(GameStatNames.TimeAirborneInFreeRoam); } }

    // Every wheel of the car off the ground, or back on it.
    static void Airborne(GameObject car, bool inTheAir)
    {
        foreach (Wheel wheel in car.GetComponent<Axles>().allWheels)
        {
            wheel.onGround = !inTheAir;
        }
    }

    static bool[] Underlined()
    {
        return new[] { 0, 1, 2 }.Select(d => GameObject.Find("TutorialArea/Difficulty" + d + "/Underline") != null).ToArray();
    }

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

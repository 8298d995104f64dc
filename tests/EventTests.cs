using Galaxy.Api;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the event tests share: the running level, the car, and the physics and input a test plays.
public abstract class EventTest : GameTest
{
    protected static LevelManager Level { get { return GameEntryPoint.levelManager; } }
    protected static PointsManager Points { get { return Level.pointsManager; } }
    protected static GameObject Car { get { return Level.playerManager.PlayerObject; } }
    protected static Collider CarBody { get { return Car.transform.Find("Body/Collider").GetComponent<Collider>(); } }
    protected static GameStates.CURRENT_STATE State { get { return GameStates.currentState; } }

    protected static string TextAt(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    protected void OpenEvent(int scene)
    {
        GameHost.Open(scene);
        Engine.RunFrames(2);
    }

    // Opens the event, presses Play and runs the countdown and the first frame of the run.
    protected void StartRun(int scene)
    {
        OpenEvent(scene);
        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        Engine.RunFrames(1);
    }

    protected static void PressKey(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.RunFrames(1);
        Input.SetKey(key, false);
    }

    protected static void PressButton(string action)
    {
        Rewired.ReInput.players.GetPlayer(0).SetButton(action, true);
        Engine.RunFrames(2);
        Rewired.ReInput.players.GetPlayer(0).SetButton(action, false);
    }

    protected static Rewired.Joystick ConnectPad()
    {
        Rewired.Joystick pad = new Rewired.Joystick(1, "Pad");
        Rewired.ReInput.ConnectJoystick(pad);
        return pad;
    }

    // The car slides sideways (local x) while moving forward (local z).
    protected static void Slide(float sideways, float forward)
    {
        Car.GetComponent<Rigidbody>().velocity = Car.transform.TransformDirection(new Vector3(sideways, 0f, forward));
    }

    // A hit on the car's body collider, as the physics reports it.
    protected static Collision Hit(float speed, string carCollider = "Collider")
    {
        Collider wall = new GameObject("Wall").AddComponent<BoxCollider>();
        ContactPoint contact = new ContactPoint { point = Car.transform.position, thisCollider = Car.transform.Find("Body/" + carCollider).GetComponent<Collider>() };
        return new Collision { collider = wall, relativeVelocity = new Vector3(speed, 0f, 0f), contacts = new[] { contact } };
    }

    // Puts the car at each waypoint in turn, one frame each, as driving the track would.
    protected static void DriveTo(params int[] waypoints)
    {
        foreach (int i in waypoints)
        {
            Car.transform.position = EventScenes.WaypointPosition(i);
            Engine.RunFrames(1);
        }
    }

    protected static void CrossFinishLine()
    {
        GameObject.Find("FinishLine").SendMessage("OnTriggerEnter", CarBody);
        Engine.RunFrames(1);
    }

    protected static int Banked(float combo, int multiplier) { return (int)Mathf.Round(combo * multiplier / 10f) * 10; }

    // Drives the car through one obstacle of a driftkhana or tutorial scene the way each one scores (a donut or spin
    // turning the car by the given degrees a frame).
    protected static void DriveThrough(string obstacle, float turn = 2f)
    {
        GameObject piece = GameObject.Find(obstacle);
        Car.transform.position = piece.transform.position;
        foreach (Wheel wheel in Car.GetComponent<Axles>().allWheels)
        {
            wheel.slipVelo = 4f;
        }
        switch (obstacle)
        {
            case "Obstacles/Gong":
            case "ChallengePack/Bell":
                piece.SendMessage("OnCollisionEnter", new Collision { collider = CarBody, relativeVelocity = new Vector3(5f, 0f, 0f) });
                break;
            case "Obstacles/SpeedTrap":
                Car.GetComponent<Rigidbody>().velocity = new Vector3(20f, 0f, 0f);
                piece.SendMessage("OnTriggerEnter", CarBody);
                break;
            case "ChallengePack/DriftLine":
                Slide(8f, 5f);
                foreach (DriftLineDot dot in piece.GetComponentsInChildren<DriftLineDot>())
                {
                    dot.gameObject.SendMessage("OnTriggerEnter", CarBody);
                }
                break;
            default:
                // A slide through the trigger, turning round (donuts and spins) as it goes.
                piece.SendMessage("OnTriggerEnter", CarBody);
                for (int step = 0; step <= 360; step++)
                {
                    Car.transform.rotation = Quaternion.Euler(0f, step * turn, 0f);
                    Slide(obstacle == "ChallengePack/Donut" ? 17f : 8f, 5f);
                    piece.SendMessage("OnTriggerStay", CarBody);
                }
                piece.SendMessage("OnTriggerExit", CarBody);
                break;
        }
        Slide(0f, 0f);
    }
}

// Playing an event scene (build index = board + 6) as the host builds it. The test plays the physics:
// it sets the car's velocity and position and sends the trigger and collision messages.
public class EventTests : EventTest
{
    [Theory]
    [InlineData(6, typeof(GymkhanaLevelManager), 0, "tutorial", "Drifting", null)]
    [InlineData(11, typeof(GymkhanaLevelManager), 0, "driftkhana", "Nagano", "DriftkhanasPlayed")]
    [InlineData(20, typeof(DriftLevelManager), 3, "drift", "Hamamatsu", "DriftTracksPlayed")]
    [InlineData(31, typeof(DriftLevelManager), 1, "mtn drift", "Mount Haruna", "MtnLevelsPlayed")]
    [InlineData(38, typeof(DriftLevelManager), 1, "midnight drift", "Mount Hotakadake", null)]
    public void EachModePicksItsManagerCarAndPreGameTexts(int scene, System.Type manager, int laps, string mode, string track, string stat)
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, PlayerManager.SUPRA);
        OpenEvent(scene);

        Assert.IsType(manager, Level);
        Assert.Equal(laps, (int)Level.totalLaps);
        Assert.Equal((Leaderboard)(scene - EventScenes.FirstBoard), Level.leaderboardEnum);
        Assert.Equal("Player_Supra(Clone)", Car.name);
        Assert.Equal(mode, TextAt("PreGame/LevelInfo/GameMode"));
        Assert.Equal(track, TextAt("PreGame/LevelInfo/TrackName"));
        Assert.Equal(laps > 0 ? "1|" + laps : scene == 6 ? "1:00" : "2:00", Level.scoreHUD.lapsAndTimeLabelText.transform.parent.Find("Value").GetComponent<Text>().text);
        Assert.Equal(EventChallengeManager.Instance().GetChallengeDescriptions(Level.leaderboardEnum)[0], TextAt("Challenges/Challenge1/Label"));
        Assert.Equal(GameStates.CURRENT_STATE.PREGAME, State);
        Assert.Equal(1, GalaxyInstance.Stats().GetStatInt(GameStatNames.TotalLevelsPlayed));
        if (stat != null)
        {
            Assert.Equal(1, GalaxyInstance.Stats().GetStatInt(stat));
        }
        AssertNoErrors();
    }

    [Fact]
    public void PlayCountsDownThreeTwoOneGoThenRuns()
    {
        OpenEvent(20);
        Text timer = GameObject.Find("CountdownOverlay").GetComponent<CountdownTimer>().timerDisplay;
        System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();

        Level.screenManager.pregameScreen.Play();
        Assert.Equal(GameStates.CURRENT_STATE.COUNTDOWN, State);
        Engine.RunUntil(() =>
        {
            if (timer.text != "" && (shown.Count == 0 || shown[shown.Count - 1] != timer.text))
            {
                shown.Add(timer.text);
            }
            return State == GameStates.CURRENT_STATE.RUNNING;
        }, 600);

        Assert.Equal(new[] { "3", "2", "1", "Go!" }, shown);
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
        Engine.RunFrames(1);
        Assert.NotNull(GameObject.Find("InGameOverlay/Canvas/SafeRegionScale/Score"));
        Assert.Null(GameObject.Find("PreGameScreens/Camera"));
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        AssertNoErrors();
    }

    [Fact]
    public void ADriftBuildsACombo_BankedAfterSixSecondsWithoutPointsAndOnACrash()
    {
        StartRun(11);
        Slide(20f, 10f);
        Engine.RunSeconds(4f);
        // 50 points a metre slid sideways: 1,000 a second at 20 m/s.
        float combo = Points.currentNewDriftPoints;
        Assert.InRange(combo, 3950f, 4050f);
        Assert.Equal(2, Points.GetMultiplier());
        Assert.Equal("x2", TextAt("InGameOverlay/Canvas/SafeRegionScale/Multiplier"));
        Assert.StartsWith("+", TextAt("InGameOverlay/Canvas/SafeRegionScale/PointsToAdd"));

        Slide(0f, 0f);
        Engine.RunSeconds(5.9f);
        Assert.Equal(0, (int)Points.totalPoints);
        Engine.RunSeconds(0.2f);
        int banked = Banked(combo, 2);
        Assert.Equal(banked, (int)Points.totalPoints);
        Assert.Equal(banked.ToString(), TextAt("InGameOverlay/Canvas/SafeRegionScale/Score"));

        Slide(20f, 10f);
        Engine.RunSeconds(5f);
        combo = Points.currentNewDriftPoints;
        Car.SendMessage("OnCollisionEnter", Hit(25f));
        Assert.Equal(banked + Banked(combo, 2), (int)Points.totalPoints);
        Assert.Equal(0f, (float)Points.currentNewDriftPoints);
        AssertNoErrors();
    }

    // The car's proximity sensor slows time while the car slides past a solid object fast; once out of it and
    // slowed down, time runs at full speed again, however soon it left.
    [Fact]
    public void TimeSlowsPastASolidObjectAndRunsFullSpeedAgainAfterIt()
    {
        StartRun(11);
        Car.AddComponent<ProximitySensor>();
        Collider solid = new GameObject("Rock").AddComponent<BoxCollider>();
        solid.tag = "SolidObject";
        Engine.RunFrames(1);

        Slide(50f, 10f);
        Car.SendMessage("OnTriggerEnter", solid);
        Engine.RunFrames(3);
        Assert.True(Time.timeScale < 0.9f);
        Car.SendMessage("OnTriggerExit", solid);
        Engine.RunFrames(3);
        Slide(0f, 0f);
        Engine.RunSeconds(1f);

        Assert.Equal(1f, Time.timeScale);
        Assert.False(ProximitySensor.isInProximity);
        AssertNoErrors();
    }

    [Fact]
    public void LapsCountAtTheFinishLineAfterAllWaypointsAndTheLastLapEndsTheEvent()
    {
        StartRun(20);
        CrossFinishLine();
        DriveTo(1, 2, 3, 4);
        CrossFinishLine();
        Assert.Equal(1, (int)Level.currentLap);

        DriveTo(5, 0);
        CrossFinishLine();
        Assert.Equal(2, (int)Level.currentLap);
        Assert.Equal("2|3", Level.scoreHUD.lapsAndTimeLabelText.transform.parent.Find("Value").GetComponent<Text>().text);
        DriveTo(1, 2, 3, 4, 5, 0);
        CrossFinishLine();
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
        DriveTo(1, 2, 3, 4, 5, 0);
        CrossFinishLine();

        Assert.Equal(3, (int)Level.currentLap);
        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        AssertNoErrors();
    }

    [Fact]
    public void DrivingTheWrongWayShowsATimerThatEndsTheEvent()
    {
        StartRun(20);
        DriveTo(1, 0);
        Assert.Equal(DirectionChecker.STATE.WRONG_DIRECTION, DirectionChecker.state);
        Assert.NotNull(GameObject.Find("WarningGameHUD/Warning"));

        Engine.RunSeconds(4.5f);
        Assert.Equal("1", TextAt("WarningGameHUD/Warning/WrongDirection/timer"));
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
        Engine.RunSeconds(0.6f);
        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        AssertNoErrors();
    }

    [Theory]
    [InlineData("Obstacles/BonusBlock", 100, "BlocksSmashedCount")]
    [InlineData("Obstacles/Gong", 10, null)]
    [InlineData("Obstacles/SpeedTrap", 25, null)]
    [InlineData("Obstacles/ClippingPoint/Trigger", 600, null)]
    [InlineData("Obstacles/Donut/Trigger", 5000, "DonutCount")]
    [InlineData("Obstacles/SpinZone/Trigger", 3000, "SpinZoneCount")]
    [InlineData("ChallengePack/DriftLine", 1400, "PerfectDriftLineCount")]
    [InlineData("ChallengePack/Bell", 10, null)]
    [InlineData("ChallengePack/Block", 1, null)]
    [InlineData("ChallengePack/Donut", 100, null)]
    [InlineData("ChallengePack/Spin", 100, null)]
    public void EachObstacleScoresAsItsCodeSays(string obstacle, int points, string stat)
    {
        StartRun(11);

        DriveThrough(obstacle);
        Engine.RunFrames(1);

        Assert.Equal(points, (int)Points.totalPoints + (int)Points.currentNewDriftPoints);
        if (stat != null)
        {
            Assert.Equal(1, GalaxyInstance.Stats().GetStatInt(stat));
        }
        AssertNoErrors();
    }

    // Half a donut, then the car drives out: the angle holds for five seconds, then winds down to idle.
    [Fact]
    public void AHalfDoneDonutChallengeFadesBackToIdleAfterTheCarLeaves()
    {
        StartRun(11);
        GameObject piece = GameObject.Find("ChallengePack/Donut");
        DonutChallenge donut = piece.GetComponent<DonutChallenge>();
        Car.transform.position = piece.transform.position;
        piece.SendMessage("OnTriggerEnter", CarBody);
        for (int angle = 0; angle <= 180; angle += 2)
        {
            Car.transform.rotation = Quaternion.Euler(0f, angle, 0f);
            Slide(17f, 5f);
            piece.SendMessage("OnTriggerStay", CarBody);
        }
        piece.SendMessage("OnTriggerExit", CarBody);
        Slide(0f, 0f);
        string half = donut.textDisplay.text;
        Assert.InRange(int.Parse(half.TrimEnd('°')), 179, 180);

        Engine.RunSeconds(5f);
        Assert.Equal(half, donut.textDisplay.text);
        Assert.True(Engine.RunUntil(() => donut.currentState == DonutChallenge.CURRENT_STATE.IDLE, 20 * 60));
        Assert.Equal("0°", donut.textDisplay.text);
        AssertNoErrors();
    }

    // A donut or spin zone counts only the car's turning: a slide through it without turning scores nothing.
    [Theory]
    [InlineData("Obstacles/Donut/Trigger", "DonutCount")]
    [InlineData("Obstacles/SpinZone/Trigger", "SpinZoneCount")]
    public void ASlideThroughADonutOrSpinZoneWithoutTurningScoresNothing(string obstacle, string stat)
    {
        StartRun(11);

        DriveThrough(obstacle, 0f);
        Engine.RunFrames(1);

        Assert.Equal(0, (int)Points.totalPoints + (int)Points.currentNewDriftPoints);
        Assert.Equal(0, GalaxyInstance.Stats().GetStatInt(stat));
        AssertNoErrors();
    }

    [Fact]
    public void GameOverBanksTheComboSavesTheBestUploadsAndShowsThePostGameScreen_RetryReloads()
    {
        StartRun(30);
        Slide(20f, 10f);
        Engine.RunSeconds(2f);
        int score = Banked(Points.currentNewDriftPoints, Points.GetMultiplier());
        Slide(0f, 0f);

        CrossFinishLine();
        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        Assert.Equal(score, (int)Points.totalPoints);
        Assert.Equal(score, SaveGame.GetInt("Mountain_Drift_Track_1_PB"));
        Assert.Equal(score.ToString("#,#") + " pts", TextAt("GameOverOverlay/Canvas/GameOverOverlayGroup/Text/PointsLabel"));

        Assert.True(Engine.RunUntil(() => GameObject.Find("PreGame/PostGameNavigation/Retry") != null, 300));
        Engine.RunSeconds(1f);
        Assert.Equal(score.ToString("#,#") + " pts", TextAt("PreGame/ScoreInfo/Score/Value"));
        Assert.Equal(score.ToString("#,#") + " pts", TextAt("PreGame/ScoreInfo/PersonalBest/Value"));
        Assert.Equal("# 1", TextAt("PreGame/ScoreInfo/Rank/Value"));
        Assert.NotNull(ReplayManager.Instance().GetlastReplayDataCompressed());

        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => ActiveScene == 30 && State == GameStates.CURRENT_STATE.RUNNING, 600));
        Assert.Equal(new[] { 2, 30 }, ScenesLoaded.GetRange(ScenesLoaded.Count - 2, 2));
        Assert.Equal(0, (int)Points.totalPoints);
        AssertNoErrors();
    }

    [Fact]
    public void EscPausesTheEventAndStartResumesItWithTheRumble()
    {
        Rewired.Joystick pad = ConnectPad();
        StartRun(20);
        Slide(6f, 3f);
        Engine.RunSeconds(0.5f);
        Assert.Equal(0.1f, pad.rightMotorLevel, 3);

        PressKey(KeyCode.Escape);
        Engine.RunSeconds(1f);
        Assert.Equal(GameStates.CURRENT_STATE.PAUSED, State);
        Assert.NotNull(GameObject.Find("LevelPauseOverlay/Canvas"));
        Assert.True(Time.timeScale < 0.01f);
        Assert.Equal(0f, pad.rightMotorLevel);

        PressButton("Start");
        Engine.RunSeconds(1f);
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
        Assert.Null(GameObject.Find("LevelPauseOverlay/Canvas"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.1f, pad.rightMotorLevel, 3);
        AssertNoErrors();
    }

    [Theory]
    [InlineData("Continue", GameStates.CURRENT_STATE.RUNNING, 0)]
    [InlineData("Restart", GameStates.CURRENT_STATE.RUNNING, 2)]
    [InlineData("Finish", GameStates.CURRENT_STATE.GAME_OVER, 0)]
    public void PauseScreenButtons(string button, GameStates.CURRENT_STATE after, int scenesLoaded)
    {
        StartRun(20);
        int loaded = ScenesLoaded.Count;
        Engine.RunSeconds(0.5f);
        PressKey(KeyCode.Escape);
        Engine.RunSeconds(1f);

        GameObject.Find("LevelPauseOverlay").SendMessage(button);
        Engine.RunSeconds(3f);

        Assert.Equal(after, State);
        Assert.Equal(scenesLoaded, ScenesLoaded.Count - loaded);
        Assert.Null(GameObject.Find("LevelPauseOverlay/Canvas"));
        Assert.Equal(1f, Time.timeScale);
        AssertNoErrors();
    }

    [Fact]
    public void OutOfBoundsResetPutsTheCarBackAfterASecond()
    {
        StartRun(11);
        Car.transform.rotation = Quaternion.Euler(30f, 90f, 10f);
        Slide(3f, 10f);

        GameObject.Find("OutOfBounds/Water").SendMessage("OnTriggerEnter", CarBody);
        Engine.RunSeconds(0.9f);
        Assert.NotEqual(Vector3.zero, Car.GetComponent<Rigidbody>().velocity);
        Engine.RunSeconds(0.2f);

        Vector3 reset = GameObject.Find("OutOfBounds/Water/ResetPosition").transform.position;
        Assert.Equal(0f, Vector3.Distance(reset + new Vector3(0f, 0.5f, 0f), Car.transform.position), 3);
        Assert.Equal(Vector3.zero, Car.GetComponent<Rigidbody>().velocity);
        Assert.Equal(0f, Vector3.Angle(Vector3.up, Car.transform.up), 1);
        Assert.Equal(1, GalaxyInstance.Stats().GetStatInt(GameStatNames.FellIntoWaterCount));
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LeavingTheLevelEndsTheEvent(bool falling)
    {
        StartRun(11);
        if (falling)
        {
            Car.transform.position = new Vector3(0f, -149f, 0f);
            Engine.RunFrames(2);
            Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
            Car.transform.position = new Vector3(0f, -151f, 0f);
        }
        else
        {
            GameObject.Find("OutOfBounds/Edge").SendMessage("OnTriggerEnter", CarBody);
        }
        Engine.RunFrames(1);

        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        AssertNoErrors();
    }

    [Fact]
    public void RumbleFollowsItsSourcesAtTheChosenStrengthAndStopsWithTheGame()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 5);
        Rewired.Joystick pad = ConnectPad();
        StartRun(20);
        Engine.RunFrames(2);
        Assert.Equal(0f, pad.leftMotorLevel + pad.rightMotorLevel);

        Car.SendMessage("OnCollisionEnter", Hit(25f));
        Engine.RunFrames(2);
        Assert.Equal(0.4f, pad.leftMotorLevel, 3);
        Assert.Equal(0.4f, pad.rightMotorLevel, 3);

        Slide(6f, 3f);
        Engine.RunSeconds(0.6f);
        Assert.Equal(0f, pad.leftMotorLevel);
        Assert.Equal(0.05f, pad.rightMotorLevel, 3);

        GameObject.Find("OutOfBounds/Edge").SendMessage("OnTriggerEnter", CarBody);
        Engine.RunFrames(2);
        Assert.Equal(0f, pad.rightMotorLevel);
        AssertNoErrors();
    }
}

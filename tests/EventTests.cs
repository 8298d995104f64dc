using Galaxy.Api;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J13-J21: playing an event scene (build index = board + 6) as the host builds it. The test plays the physics:
// it sets the car's velocity and position and sends the trigger and collision messages.
public class EventTests : GameTest
{
    static LevelManager Level { get { return GameEntryPoint.levelManager; } }
    static PointsManager Points { get { return Level.pointsManager; } }
    static GameObject Car { get { return Level.playerManager.PlayerObject; } }
    static Collider CarBody { get { return Car.transform.Find("Body/Collider").GetComponent<Collider>(); } }
    static GameStates.CURRENT_STATE State { get { return GameStates.currentState; } }

    static string TextAt(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    void OpenEvent(int scene)
    {
        GameHost.Open(scene);
        Engine.RunFrames(2);
    }

    // Opens the event, presses Play and runs the countdown.
    void StartRun(int scene)
    {
        OpenEvent(scene);
        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
    }

    // The car slides sideways (local x) while moving forward (local z).
    static void Slide(float sideways, float forward)
    {
        Car.GetComponent<Rigidbody>().velocity = Car.transform.TransformDirection(new Vector3(sideways, 0f, forward));
    }

    [Theory]
    [InlineData(6, typeof(GymkhanaLevelManager), 0, "tutorial", "Drifting", null)]
    [InlineData(11, typeof(GymkhanaLevelManager), 0, "driftkhana", "Nagano", "DriftkhanasPlayed")]
    [InlineData(20, typeof(DriftLevelManager), 3, "drift", "Hamamatsu", "DriftTracksPlayed")]
    [InlineData(31, typeof(DriftLevelManager), 1, "mtn drift", "Mount Haruna", "MtnLevelsPlayed")]
    [InlineData(38, typeof(DriftLevelManager), 1, "midnight drift", "Mount Hotakadake", null)]
    public void J13_EachModePicksItsManagerCarAndPreGameTexts(int scene, System.Type manager, int laps, string mode, string track, string stat)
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
    public void J14_PlayCountsDownThreeTwoOneGoThenRuns()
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
}

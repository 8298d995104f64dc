using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Event challenges: the shipped definitions, each challenge type judged during a run from the game's
// notifications and the car's state, completion saved, announced and shown on the post-game screen, night events
// unlocked at their world's threshold, the completionist achievement, and the rules these rest on.
public class ChallengeTests : EventTest
{
    static EventChallengeManager Challenges { get { return EventChallengeManager.Instance(); } }

    static List<bool> Completed { get { return Challenges.GetChallengeCompletionStates(Level.leaderboardEnum); } }

    static string Progress(int challenge) { return Challenges.GetChallengeStatusDescriptions()[challenge - 1]; }

    static void Complete(string board, int challenges)
    {
        for (int i = 1; i <= challenges; i++)
        {
            SaveGame.SetInt(board + "c" + i, 1);
        }
    }

    // Runs the game for a while and returns every banner the event notifier showed, in turn.
    static List<string> Banners(float seconds)
    {
        Text banner = GameObject.Find("EventNotifier/SafeRegionScale/Panel/Label").GetComponent<Text>();
        List<string> shown = new List<string>();
        Engine.RunUntil(() =>
        {
            if (banner.text != "" && (shown.Count == 0 || shown[shown.Count - 1] != banner.text))
            {
                shown.Add(banner.text);
            }
            return false;
        }, (int)(seconds / Engine.FrameStep));
        return shown;
    }

    static void Pause()
    {
        Engine.RunSeconds(0.5f);
        PressKey(KeyCode.Escape);
        Engine.RunSeconds(1f);
    }

    [Fact]
    public void ARunCompletesChallengesThatAreAnnouncedSavedShownAfterTheEventAndUnlockTheWorldsNightEvent()
    {
        // World 4 opens its night event at 15 event challenges: 12 are done.
        Complete("Drift_Track_7", 5);
        Complete("Drift_Track_8", 5);
        Complete("Driftkhana_Track_5", 2);
        StartRun(30);
        for (int i = 0; i < 33; i++)
        {
            Assert.Equal(5, Challenges.GetNumChallenges((Leaderboard)i));
        }
        Assert.Equal(new[] { "Score 20,000.", "Reach a X4 multiplier.", "Do a 6 second drift.", "Finish the course with the missile.", "Score 60,000." },
                     Challenges.GetChallengeDescriptions(Leaderboard.Mountain_Drift_Track_1));

        Slide(24f, 10f);
        List<string> banners = Banners(6.5f);
        Slide(0f, 0f);
        Assert.Equal(new[] { true, true, true, false, false }, Completed);
        Assert.Equal(0, SaveGame.GetInt("Mountain_Drift_Track_1c1"));
        CrossFinishLine();
        banners.AddRange(Banners(16f));

        Assert.Equal(new[] { "Score 20,000.", "Reach a X4 multiplier.", "Do a 6 second drift.", "world 4 midnight event unlocked!" }, banners.Distinct());
        Assert.Equal(new[] { 1, 1, 1, 0, 0 }, Enumerable.Range(1, 5).Select(i => SaveGame.GetInt("Mountain_Drift_Track_1c" + i)));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED));
        Assert.True(Achieved(GameAchievementNames.MidnightDrifter));

        Assert.True(Engine.RunUntil(() => GameObject.Find("PreGame/PostGameNavigation/Retry") != null, 300));
        Assert.Equal("Score 20,000.", TextAt("PreGame/Challenges/Challenge1/Label"));
        Assert.NotNull(GameObject.Find("PreGame/Challenges/Challenge1/Complete"));
        Assert.Null(GameObject.Find("PreGame/Challenges/Challenge1/InComplete"));
        Assert.Equal("Score 60,000. <color=grey>| " + ((int)Points.totalPoints).ToString("#,#") + "</color>", TextAt("PreGame/Challenges/Challenge5/Label"));
        Assert.Null(GameObject.Find("PreGame/Challenges/Challenge5/Complete"));
        Assert.NotNull(GameObject.Find("PreGame/Challenges/Challenge5/InComplete"));
        AssertNoErrors();
    }

    // An event without a definition that follows one with a definition. The game logs that it has
    // no data for it; it neither throws nor judges the run by the previous event's data (its no-drifting hint).
    [Fact]
    public void AnEventWithoutDefinitionsAfterOneWithThemEndsCleanlyWithoutThePreviousEventsData()
    {
        RegisterDefinitionsWithout(Leaderboard.Mountain_Drift_Track_2);
        SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        StartRun(30);
        Pause();
        GameObject.Find("LevelPauseOverlay").SendMessage("Finish");
        Assert.True(Engine.RunUntil(() => GameObject.Find("PreGame/PostGameNavigation/Retry") != null, 300));
        Engine.RunSeconds(1f);

        // Back to free roam and on to the next event by its sign.
        Object.FindObjectOfType<PreGameNavigation>().GoToOverworld();
        Assert.True(Engine.RunUntil(() => ActiveScene == 5, 300));
        Engine.RunFrames(1);
        GameObject.Find("EventSigns/MenuItemMountainDriftTrack2/Trigger").SendMessage("OnTriggerEnter", WorldManager.playerManager.PlayerObject.transform.Find("Body/Collider").GetComponent<Collider>());
        Assert.True(Engine.RunUntil(() => ActiveScene == 31, 300));
        Engine.RunFrames(2);
        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        Engine.RunFrames(1);
        CrossFinishLine();

        string noDrifting = HintManager.instance.GetComponent<HintCollection>().hints.First(h => h.specialType == HintManager.HintSpecialType.NoDrifting).text;
        Assert.NotEqual(noDrifting, HintManager.instance.GetNextHint());
        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        Assert.Equal(new[] { "CurrentEventData was null in EventChallengeManager.NotifyEventEnded!" }, Engine.Errors);
        Assert.True(Engine.RunUntil(() => GameObject.Find("PreGame/PostGameNavigation/Retry") != null, 300));
        Assert.Equal("No Challenges Found!", TextAt("PreGame/Challenges/Challenge1/Label"));
    }

    // The shipped definitions less one event, as the EventChallengeManager prefab (before the game first loads it).
    static void RegisterDefinitionsWithout(Leaderboard board)
    {
        XDocument definitions;
        using (Stream data = typeof(EventChallengeManager).Assembly.GetManifestResourceStream("EventChallenges.xml"))
        {
            definitions = XDocument.Load(data);
        }
        definitions.Root.Elements("events").First(e => (string)e.Attribute("eventID") == board.ToString()).Remove();
        Engine.Build(() =>
        {
            GameObject prefab = new GameObject("EventChallengeManager");
            prefab.AddComponent<EventChallengeManager>().itemDefs = new TextAsset { bytes = Encoding.UTF8.GetBytes(definitions.ToString()) };
            Engine.RegisterResource("EventChallenges/EventChallengeManager", prefab);
        });
    }

    // A counted obstacle done once: the challenges whose goal it reaches complete (goal 1, a clipping point bonus
    // of at least 400), the others show the count so far.
    [Theory]
    [InlineData(7, "Obstacles/BonusBlock", "00000", 1, "1")]
    [InlineData(8, "Obstacles/ClippingPoint/Trigger", "10100", 4, "600")]
    [InlineData(9, "Obstacles/Donut/Trigger", "10000", 2, "1")]
    [InlineData(10, "Obstacles/SpinZone/Trigger", "10000", 2, "1")]
    public void AnObstacleCountsTowardsItsChallengesWhichCompleteAtTheirGoal(int scene, string obstacle, string completed, int other, string progress)
    {
        StartRun(scene);

        if (obstacle == "Obstacles/BonusBlock")
        {
            GameObject.Find(obstacle).SendMessage("OnTriggerEnter", CarBody);
        }
        else
        {
            DriveThrough(obstacle);
        }
        Engine.RunFrames(1);

        Assert.Equal(completed, string.Concat(Completed.Select(c => c ? "1" : "0")));
        Assert.Equal(progress, Progress(other));
        AssertNoErrors();
    }

    // Mountain_Drift_Track_2: "Score 40,000 without the handbrake." and "Score 60,000, no crashes." fail after one
    // handbrake or one crash, however high the score.
    [Theory]
    [InlineData("", true, true)]
    [InlineData("crash", true, false)]
    [InlineData("handbrake", false, true)]
    public void AScoreWithoutHandbrakeOrCrashesFailsAfterOne(string mishap, bool noHandbrake, bool noCrashes)
    {
        StartRun(31);
        if (mishap == "crash")
        {
            // One hard hit that touches the body at two points.
            Collision hit = Hit(25f);
            hit.contacts = new[] { hit.contacts[0], hit.contacts[0] };
            Car.SendMessage("OnCollisionEnter", hit);
        }
        if (mishap == "handbrake")
        {
            Car.GetComponent<CarController>().handbrakeInput = 1f;
            Engine.RunFrames(1);
            Car.GetComponent<CarController>().handbrakeInput = 0f;
        }
        Slide(40f, 10f);
        Engine.RunSeconds(6f);

        Assert.True(Points.getTotalPointsIncludingCurrentCombo() > 60000);
        Assert.Equal(noHandbrake, Completed[3]);
        Assert.Equal(noCrashes, Completed[4]);
        Assert.Equal(noHandbrake ? "0 handbrakes" : "1 handbrakes", Progress(4));
        Assert.Equal(noCrashes ? "crashes: 0" : "crashes: 1", Progress(5));
        AssertNoErrors();
    }

    // Drift_Tutorial_1: "Drift 3 times.", "Do a 3 second drift." (the longest drift) and "Drift for 20 seconds
    // total." (every drift).
    [Fact]
    public void ASingleDriftChallengeTakesTheLongestDriftAndATotalOneAddsThemAll()
    {
        StartRun(6);
        for (int i = 0; i < 2; i++)
        {
            Slide(12f, 10f);
            Engine.RunSeconds(2f);
            Slide(0f, 0f);
            Engine.RunSeconds(0.5f);
        }
        Assert.Equal("2", Progress(1));
        Assert.InRange(Seconds(Progress(2)), 1.95, 2.05);
        Assert.InRange(Seconds(Progress(5)), 3.95, 4.05);
        Assert.False(Completed[1]);

        Slide(12f, 10f);
        Engine.RunSeconds(3.2f);
        Assert.True(Completed[0]);
        Assert.True(Completed[1]);
        Assert.InRange(Seconds(Progress(5)), 7.15, 7.25);
        Assert.False(Completed[4]);
        AssertNoErrors();
    }

    // The drift tutorials' board in the world shows the event's five challenges and their progress in the run;
    // a completed one fades out.
    [Fact]
    public void TheDriftTutorialsBoardShowsTheChallengesAndTheirProgressAndFadesACompletedOne()
    {
        StartRun(6);
        Slide(12f, 10f);
        Engine.RunSeconds(3.2f);
        Assert.True(Completed[1]);
        Assert.False(Completed[0]);
        Engine.RunSeconds(2f);

        Assert.Equal(Challenges.GetChallengeDescriptions(Leaderboard.Drift_Tutorial_1), new[] { 1, 2, 3, 4, 5 }.Select(i => OnBoard(i, "Label").text));
        Assert.Equal(Progress(1), OnBoard(1, "Progress").text);
        Assert.Equal(Progress(5), OnBoard(5, "Progress").text);
        Assert.Equal(1f, OnBoard(1, "Label").GetComponent<Renderer>().material.color.a);
        Assert.True(OnBoard(2, "Label").GetComponent<Renderer>().material.color.a < 0.02f);
        Assert.True(OnBoard(2, "Progress").GetComponent<Renderer>().material.color.a < 0.02f);
        AssertNoErrors();
    }

    static TextMesh OnBoard(int challenge, string part)
    {
        return GameObject.Find("ChallengeDisplayInWorld/Challenge" + challenge + "/" + part).GetComponent<TextMesh>();
    }

    static double Seconds(string progress)
    {
        return double.Parse(progress.Replace(" s", ""), System.Globalization.CultureInfo.InvariantCulture);
    }

    // Mountain_Drift_Track_1: "Finish the course with the missile." (car 3) is judged only at the end of a finished run:
    // not when the car leaves the level, nor when the player quits from the pause screen; what the run completed
    // before the end is kept either way.
    [Theory]
    [InlineData(PlayerManager.SX_240, "FinishLine", 1)]
    [InlineData(PlayerManager.SX_240, "OutOfBounds/Edge", 0)]
    [InlineData(PlayerManager.SX_240, "pause", 0)]
    [InlineData(PlayerManager.BMW_E30, "FinishLine", 0)]
    public void TheCarChallengeIsJudgedOnlyAtTheEndOfAFinishedRun(int car, string end, int complete)
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, car);
        StartRun(30);
        Slide(24f, 10f);
        Engine.RunSeconds(5.5f);
        Slide(0f, 0f);
        Assert.True(Completed[0]);
        Assert.False(Completed[3]);

        if (end == "pause")
        {
            Pause();
            GameObject.Find("LevelPauseOverlay").SendMessage("Finish");
        }
        else
        {
            GameObject.Find(end).SendMessage("OnTriggerEnter", CarBody);
        }
        Engine.RunFrames(1);

        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        Assert.Equal(1, SaveGame.GetInt("Mountain_Drift_Track_1c1"));
        Assert.Equal(complete, SaveGame.GetInt("Mountain_Drift_Track_1c4"));
        AssertNoErrors();
    }

    // The completionist achievement comes with the last of the 165 challenges.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheLastOfAllChallengesUnlocksTheCompletionist(bool allOthersDone)
    {
        for (int i = 0; i < 33; i++)
        {
            Complete(((Leaderboard)i).ToString(), 5);
        }
        SaveGame.SetInt("Mountain_Drift_Track_1c1", 0);
        if (!allOthersDone)
        {
            SaveGame.SetInt("Drift_Tutorial_1c5", 0);
        }
        StartRun(30);
        Slide(24f, 10f);
        Engine.RunSeconds(5.5f);
        Slide(0f, 0f);
        CrossFinishLine();

        Assert.Equal(1, SaveGame.GetInt("Mountain_Drift_Track_1c1"));
        Assert.Equal(allOthersDone, Achieved(GameAchievementNames.TheCompletionist));
        AssertNoErrors();
    }

    // Midnight master: the last of a night event's five challenges completed during its run; not for other events.
    [Theory]
    [InlineData(34, "Night_Drift_Track_1", true)]
    [InlineData(30, "Mountain_Drift_Track_1", false)]
    public void AllFiveChallengesOfANightEventUnlockMidnightMaster(int scene, string board, bool achieved)
    {
        Complete(board, 5);
        SaveGame.SetInt(board + "c1", 0);
        StartRun(scene);
        Slide(24f, 10f);
        Engine.RunSeconds(5.5f);

        Assert.All(Completed, Assert.True);
        Assert.Equal(achieved, Achieved(GameAchievementNames.MidnightMaster));
        AssertNoErrors();
    }

    // Each world's night event opens once that many of the world's event challenges are complete (5, 10, 10, 15,
    // 20); the event list checks them when it opens, with a banner and no achievement.
    [Theory]
    [InlineData(1, "Drift_Track_1:2 Drift_Track_5:2", false)]
    [InlineData(1, "Drift_Track_1:2 Drift_Track_5:3", true)]
    [InlineData(2, "Drift_Track_4:5 Drift_Track_6:4 Drift_Track_1:5", false)]
    [InlineData(2, "Drift_Track_4:5 Driftkhana_Track_1:5", true)]
    [InlineData(3, "Drift_Track_2:5 Driftkhana_Track_3:4", false)]
    [InlineData(3, "Drift_Track_3:5 Driftkhana_Track_4:5", true)]
    [InlineData(4, "Drift_Track_7:5 Driftkhana_Track_6:5 Mountain_Drift_Track_1:4", false)]
    [InlineData(4, "Driftkhana_Track_9:5 Mountain_Drift_Track_2:5 Night_Drift_Track_4:5", true)]
    [InlineData(5, "Drift_Track_9:5 Driftkhana_Track_7:5 Driftkhana_Track_8:5 Mountain_Drift_Track_3:4", false)]
    [InlineData(5, "Drift_Track_10:5 Mountain_Drift_Track_4:5 Night_Drift_Track_5:5 Mountain_Drift_Track_3:5", true)]
    public void ANightEventUnlocksAtItsWorldsThreshold(int world, string completed, bool unlocked)
    {
        foreach (string done in completed.Split(' '))
        {
            Complete(done.Split(':')[0], int.Parse(done.Split(':')[1]));
        }
        GameHost.Open(3);
        List<string> banners = Banners(1f);

        Assert.Equal(unlocked ? 1 : 0, SaveGame.GetInt("WORLD_" + world + "_NIGHT_EVENT_UNLOCKED"));
        Assert.Equal(unlocked, banners.Contains("world " + world + " midnight event unlocked!"));
        Assert.False(Achieved(GameAchievementNames.MidnightDrifter));
        AssertNoErrors();
    }
}

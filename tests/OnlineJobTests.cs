using System.Collections.Generic;
using Galaxy.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J27-J30 through the scenes as the game joins them, on the leaderboard server stand-in: a finished event's upload
// and the rank, count and best it brings back; the leaderboard screens of the main menu and of an event; replays of
// the run and of a leaderboard entry; a ghost car from a ghost filter. Then the error paths of those screens.
public class OnlineJobTests : OnlineTest
{
    private const string MenuBoard = "Canvas/Leaderboard";
    private const string EventBoard = "PreGameLeaderboard";

    private static string PlayerID { get { return GalaxyInstance.User().GetGalaxyID().ToString(); } }

    [Fact]
    public void J27_AFinishedEventUploadsScoreAndReplay_RankCountAndBestComeBackToTheScreens()
    {
        // 24 rivals: 250, 750 ... 11750 points.
        for (int i = 0; i < 24; i++)
        {
            server.AddEntry("mountain_drift_track_1", "rival" + i, "rival" + i, 500 * i + 250, 1);
        }
        DriftOnTheMountain();
        CrossFinishLine();
        int score = Points.totalPoints;
        Assert.InRange(score, 7750, 8250);
        AwaitPostGame();

        // 8 rivals above of 25 entries: 9th, in the top 35% (rank and count come one after the other).
        Wait(() => TextAt("PreGame/ScoreInfo/Rank/Value") == "9 | top 35%");
        Assert.Equal(score.ToString("#,#") + " pts", TextAt("PreGame/ScoreInfo/Score/Value"));
        Assert.Equal(score.ToString("#,#") + " pts", TextAt("PreGame/ScoreInfo/PersonalBest/Value"));
        Assert.Equal("9 | top 35%", TextAt("PreGame/ScoreInfo/Rank/Value"));
        Assert.Equal("Replay uploaded to Leaderboard.", Toast());

        GameObject.Find("PreGameScreens").GetComponent<PreGameNavigation>().GoToLeaderboard();
        Assert.Equal("6 rival18 9,250, 7 rival17 8,750, 8 rival16 8,250, 9 player " + score.ToString("#,#") + " +, 10 rival15 7,750, "
            + "11 rival14 7,250, 12 rival13 6,750, 13 rival12 6,250", Loaded(EventBoard));
        AssertNoErrors();
    }

    [Fact]
    public void J28_TheMenuLeaderboardShowsTheRowsOfEachEventForEachFilter()
    {
        for (int i = 1; i <= 10; i++)
        {
            server.AddEntry("drift_track_1", "rival" + i, "rival" + i, 1100 - 100 * i, 1);
        }
        server.AddEntry("drift_track_1", PlayerID, "player", 550, 2);
        server.AddEntry("drift_track_5", "rival1", "rival1", 300, 1, PackedReplay(2));
        OpenMenuLeaderboard();
        LeaderboardMenuNavigation events = Object.FindObjectOfType<LeaderboardMenuNavigation>();
        FilterOptions filter = Object.FindObjectOfType<FilterOptions>();
        Assert.Equal("rival3 rival4 rival5 player rival6 rival7 rival8 rival9", Names());
        filter.Next();
        Assert.Equal("player", Names());
        Assert.Equal("das whip", TextAt(MenuBoard + "/Entries/Row1/Selected/Car"));
        filter.Next();
        Assert.Equal("rival1 rival2 rival3 rival4 rival5 player rival6 rival7", Names());

        Engine.RunSeconds(1f);
        events.GoToSelectEvent();
        Engine.RunSeconds(1f);
        Object.FindObjectOfType<LeaderboardSelectOptions>().Next();
        events.GoToLeaderboards();
        Assert.Equal("1 rival1 300 +", Loaded(MenuBoard));
        filter.Previous();
        Assert.Equal("No results to display.", Loaded(MenuBoard));
        AssertNoErrors();
    }

    [Fact]
    public void J29_TheRunIsRecordedAndReplayPlaysItBackWithProgressAndControls()
    {
        StartRun(30);
        for (int x = 0; x < 120; x++)
        {
            Car.transform.position = new Vector3(x, 0f, 0f);
            Engine.RunFrames(1);
        }
        CrossFinishLine();
        AwaitPostGame();

        GameObject.Find("PreGameScreens").GetComponent<PreGameNavigation>().LoadReplay();
        Assert.True(Engine.RunUntil(() => ActiveScene == 30 && ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback && Level != null, 300));
        Engine.RunSeconds(1f);
        Transform progress = GameObject.Find("ReplayControlsOverlay/Canvas/ProgressBar").transform;
        Assert.InRange(progress.localScale.x, 0.45f, 0.55f);
        Assert.InRange(Car.transform.position.x, 58f, 62f);
        Assert.True(GameObject.Find("ReplayControlsOverlay/Canvas").GetComponent<Canvas>().enabled);
        Camera camera = Camera.main;
        Assert.True(camera.GetComponent<ReplayCamera>().enabled);

        PressButton("SwitchCamera");
        Assert.False(camera.GetComponent<CameraFollowIsometric>().enabled);
        Assert.Equal(0f, Vector3.Angle(camera.transform.forward, Car.transform.position - camera.transform.position), 1);

        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.GAME_OVER, 120));
        Assert.Equal(119f, Car.transform.position.x);
        Assert.Equal(1f, progress.localScale.x);
        Assert.False(GameObject.Find("ReplayControlsOverlay/Canvas").GetComponent<Canvas>().enabled);
        AwaitPostGame();
        AssertNoErrors();
    }

    [Fact]
    public void J29_ALeaderboardEntrysReplayDownloadsAndPlays_ThenTheMenuLeaderboardIsBack()
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, PlayerManager.SUPRA);
        server.AddEntry("drift_track_1", "rival1", "rival1", 900, 0, PackedReplay(120));
        OpenMenuLeaderboard();
        FilterOptions filter = Object.FindObjectOfType<FilterOptions>();
        filter.Next();
        filter.Next();
        Assert.Equal("1 rival1 900 +", Loaded(MenuBoard));

        Object.FindObjectOfType<WatchReplayFromLeaderboard>().WatchReplay(0);
        Assert.Equal("Downloading Replay...", Shown(MenuBoard));
        Assert.True(Wait(() => ActiveScene == 20 && ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback && Level != null));
        Engine.RunSeconds(1f);
        Assert.Equal("Player_AE86(Clone)", Car.name);
        Assert.InRange(Car.transform.position.x, 29f, 31f);

        Assert.True(Engine.RunUntil(() => ActiveScene == 3, 600));
        Engine.RunSeconds(1f);
        Vector3 screen = GameObject.Find("Canvas/Leaderboard/CameraTarget").transform.position;
        Assert.Equal(new Vector2(screen.x, screen.z), new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.z));
        Assert.Equal("No results to display.", Loaded(MenuBoard));
        AssertNoErrors();
    }

    [Fact]
    public void J30_AGhostFilterDownloadsTheBestReplayAndAGhostCarDrivesItDuringTheRun()
    {
        server.AddEntry("drift_track_1", "rival1", "rival1", 900, 0, PackedReplay(600));
        OpenOnline(20);
        GhostFilterOptions ghostFilter = GameObject.Find("PreGame/Navigation/Ghost/Value").GetComponent<GhostFilterOptions>();

        // The player has no run of their own yet; the world record's replay comes down.
        ghostFilter.Next();
        Assert.True(Wait(() => GhostIcon("Failed")));
        Assert.Equal("Error loading ghost:\nFailed to get replay data.", Toast());
        ghostFilter.Next();
        Assert.Equal("World Record Ghost", TextAt("PreGame/Navigation/Ghost/Selected/Label"));
        Assert.True(Wait(() => !GhostIcon("Failed") && !GhostIcon("Downloading")));

        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        GameObject ghost = Assert.Single(Object.FindObjectsOfType<AxisCarController>(), car => car.gameObject != Car).gameObject;
        Assert.Equal(Vector3.zero, ghost.transform.position);
        Assert.True(ghost.GetComponent<Rigidbody>().isKinematic);
        Assert.All(ghost.GetComponentsInChildren<Collider>(), collider => Assert.False(collider.enabled));
        Assert.Equal("Livery1", Assert.Single(ghost.GetComponentsInChildren<MeshRenderer>(), r => r.name.StartsWith("Livery")).name);
        Assert.Equal(Color.gray, ghost.transform.Find("Mesh").GetComponent<Renderer>().material.color);
        Assert.Equal(Color.white, Car.transform.Find("Mesh").GetComponent<Renderer>().material.color);

        Vector3 start = Car.transform.position;
        Engine.RunSeconds(1f);
        Assert.InRange(ghost.transform.position.x, 29f, 31f);
        Assert.Equal(start, Car.transform.position);
        AssertNoErrors();
    }

    // Opening an event asks the server for the player's rank and best: a best kept there (from another machine) shows
    // over the one saved here.
    [Fact]
    public void OpeningAnEventShowsTheRankAndBestTheServerKeeps()
    {
        server.AddEntry("drift_track_1", "rival1", "rival1", 30000, 0);
        server.AddEntry("drift_track_1", PlayerID, "player", 20000, 0);
        SaveGame.SetInt("Drift_Track_1_PB", 5000);
        OpenOnline(20);

        Assert.True(Wait(() => TextAt("PreGame/ScoreInfo/Rank/Value") != "-"));
        Assert.Equal("# 2", TextAt("PreGame/ScoreInfo/Rank/Value"));
        Assert.Equal("20,000 pts", TextAt("PreGame/ScoreInfo/PersonalBest/Value"));
        Assert.Equal("-", TextAt("PreGame/ScoreInfo/Score/Value"));
        AssertNoErrors();
    }

    // The web entry fails, the GOG board still takes the score: the best is kept and the screen says the rank could not
    // be had; no replay went up.
    [Fact]
    public void AnEventFinishedWithTheServerGoneKeepsTheBestAndSaysTheRankCouldNotBeUpdated()
    {
        DriftOnTheMountain();
        server.Dispose();
        CrossFinishLine();
        AwaitPostGame();

        Assert.True(Wait(() => Toast() != ""));
        Assert.Equal("Couldn't update rank:\nAn error occurred", Toast());
        Assert.Equal("-", TextAt("PreGame/ScoreInfo/Rank/Value"));
        Assert.Equal(((int)Points.totalPoints).ToString("#,#") + " pts", TextAt("PreGame/ScoreInfo/PersonalBest/Value"));
        Assert.NotEmpty(Engine.Errors);
    }

    // The event's leaderboard says when the server fails; without consent it shows the GOG board instead.
    [Theory]
    [InlineData(true, "error retrieving leaderboard: \nAn error occurred")]
    [InlineData(false, "1 gog rival 700, 2 player 500")]
    public void TheEventLeaderboardSaysWhenTheServerFailsAndKeepsToGOGWithoutConsent(bool consent, string shown)
    {
        server.AddEntry("drift_track_1", "rival1", "web rival", 900, 0);
        // Entries on the GOG board as the game makes it: highest score first.
        GalaxyInstance.AddLeaderboardEntry(Board.ToString(), GalaxyInstance.AddFriend("gog rival"), 700, null, LeaderboardSortMethod.LEADERBOARD_SORT_METHOD_DESCENDING);
        GalaxyInstance.AddLeaderboardEntry(Board.ToString(), GalaxyInstance.User().GetGalaxyID(), 500);
        if (consent)
        {
            OpenOnline(20);
            server.Dispose();
        }
        else
        {
            OpenEvent(20);
        }

        GameObject.Find("PreGameScreens").GetComponent<PreGameNavigation>().GoToLeaderboard();

        Assert.Equal(shown, Loaded(EventBoard));
        Assert.Equal(consent, Engine.Errors.Count > 0);
    }

    // An entry without a replay downloads nothing; a replay that cannot be had or played stays in the menu and says why.
    [Theory]
    [InlineData("none", "1 rival1 900", "")]
    [InlineData("corrupt", "1 rival1 900 +", "Replay data was corrupt, couldn't start replay.")]
    [InlineData("server gone", "1 rival1 900 +", "Couldn't load replay:\nFailed to get replay data.")]
    public void AnEntrysReplayThatCannotPlayLeavesTheMenuAndSaysWhy(string replay, string row, string message)
    {
        server.AddEntry("drift_track_1", "rival1", "rival1", 900, 0, replay == "none" ? null : replay == "corrupt" ? new byte[] { 1, 2, 3 } : PackedReplay(120));
        OpenMenuLeaderboard();
        FilterOptions filter = Object.FindObjectOfType<FilterOptions>();
        filter.Next();
        filter.Next();
        Assert.Equal(row, Loaded(MenuBoard));
        if (replay == "server gone")
        {
            server.Dispose();
        }

        Object.FindObjectOfType<WatchReplayFromLeaderboard>().WatchReplay(0);
        Wait(() => Toast() == message);

        Assert.Equal(message, Toast());
        Assert.Equal(row, Shown(MenuBoard));
        Assert.Equal(new[] { 0, 2, 3 }, ScenesLoaded);
        Assert.Equal(replay == "server gone", Engine.Errors.Count > 0);
    }

    // The ghost comes only from a replay of more than one key, and not at all when none is chosen.
    [Theory]
    [InlineData(LeaderboardTypes.GhostCarFilterType.Global, "corrupt", "Replay data was corrupted.")]
    [InlineData(LeaderboardTypes.GhostCarFilterType.Global, "one key", "Replay data was corrupted.")]
    [InlineData(LeaderboardTypes.GhostCarFilterType.None, "good", "")]
    public void NoGhostDrivesWithoutAPlayableReplayForTheChosenFilter(LeaderboardTypes.GhostCarFilterType chosen, string replay, string message)
    {
        server.AddEntry("drift_track_1", "rival1", "rival1", 900, 0, replay == "corrupt" ? new byte[] { 1, 2, 3 } : PackedReplay(replay == "one key" ? 1 : 600));
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, (int)chosen);
        OpenOnline(20);
        Wait(() => Toast() == message);

        Assert.Equal(message, Toast());
        Assert.Equal(message != "", GhostIcon("Failed"));
        Assert.False(GhostIcon("Downloading"));
        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        Assert.Single(Object.FindObjectsOfType<AxisCarController>());
        AssertNoErrors();
    }

    // Once a run has gone up, the personal ghost is that run, downloaded again, and Retry races it.
    [Fact]
    public void AfterAnUploadThePersonalGhostIsTheRunJustDrivenAndRetryRacesIt()
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, (int)LeaderboardTypes.GhostCarFilterType.OnlyMe);
        OpenOnline(30);
        Assert.True(Wait(() => GhostIcon("Failed")));
        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        for (int x = 0; x < 120; x++)
        {
            Car.transform.position = new Vector3(x, 0f, 50f);
            Engine.RunFrames(1);
        }
        CrossFinishLine();
        AwaitPostGame();
        Assert.True(Wait(() => ReplayManager.Instance().HasGhostReplayData(Leaderboard.Mountain_Drift_Track_1, LeaderboardTypes.GhostCarFilterType.OnlyMe)));
        Assert.False(GhostIcon("Failed"));

        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => ActiveScene == 30 && State == GameStates.CURRENT_STATE.RUNNING, 300));
        Engine.RunSeconds(1f);
        GameObject ghost = Assert.Single(Object.FindObjectsOfType<AxisCarController>(), car => car.gameObject != Car).gameObject;
        Assert.InRange(ghost.transform.position.x, 58f, 61f);
        Assert.Equal(50f, ghost.transform.position.z);
        AssertNoErrors();
    }

    // Opens Mountain_Drift_Track_1 online, starts the run and drifts for 2 s (about 8000 points).
    private void DriftOnTheMountain()
    {
        OpenOnline(30);
        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        Slide(40f, 10f);
        Engine.RunSeconds(2f);
        Slide(0f, 0f);
    }

    // Starts the game with the player's consent and opens a scene.
    private void OpenOnline(int scene)
    {
        StartOnline();
        SceneManager.LoadScene(scene);
        Engine.RunFrames(2);
    }

    // What a leaderboard screen shows once its request has been answered.
    private static string Loaded(string screen)
    {
        Assert.True(Wait(() => Shown(screen) != "loading..."));
        return Shown(screen);
    }

    // Runs until the post-game screen is up and its fade is over (no scene loads during a fade).
    private static void AwaitPostGame()
    {
        Assert.True(Engine.RunUntil(() => GameObject.Find("PreGame/PostGameNavigation/Retry") != null && !AutoFade.Fading, 300));
    }

    // The main menu's leaderboard of the first drift track, reached from the event list.
    private void OpenMenuLeaderboard()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 0);
        StartOnline();
        Assert.True(Engine.RunUntil(() => ActiveScene == 3 && !AutoFade.Fading, 600));
        Object.FindObjectOfType<MainMenuNavigation>().GoToSelectEvent();
        Engine.RunSeconds(1f);
        Object.FindObjectOfType<ModeSelectOptions>().Next();
        Object.FindObjectOfType<LeaderboardMenuNavigation>().GoToLeaderboards();
    }

    // Whether the pre-game screen shows the ghost's "Downloading" or "Failed" icon.
    private static bool GhostIcon(string status)
    {
        return GameObject.Find("PreGame/GhostStatus/PreGame/" + status + "/Selected").GetComponent<Image>().enabled;
    }

    // The names on the menu's leaderboard, once its rows have come.
    private static string Names()
    {
        List<string> names = new List<string>();
        foreach (string row in Loaded(MenuBoard).Split(", "))
        {
            names.Add(row.Split(' ')[1]);
        }
        return string.Join(" ", names);
    }

    // What a leaderboard screen shows: its status line, or its rows as "rank name score", with "+" where the row's
    // replay can be watched.
    private static string Shown(string screen)
    {
        GameObject status = GameObject.Find(screen + "/StatusPanel/ErrorLabel/Text");
        if (status != null)
        {
            return status.GetComponent<Text>().text;
        }
        List<string> rows = new List<string>();
        for (int i = 1; i <= LeaderboardScreenUpdater.NUM_ENTRIES; i++)
        {
            Transform row = GameObject.Find(screen + "/Entries/Row" + i + "/Selected").transform;
            if (row.Find("Rank").GetComponent<Text>().text != "-")
            {
                rows.Add(row.Find("Rank").GetComponent<Text>().text + " " + row.Find("Name").GetComponent<Text>().text + " "
                    + row.Find("Score").GetComponent<Text>().text.Replace(" pts", "") + (row.Find("ReplayEnabled").GetComponent<Image>().enabled ? " +" : ""));
            }
        }
        return string.Join(", ", rows);
    }

    // The message the game's toast shows.
    private static string Toast()
    {
        return Object.FindObjectOfType<GameMessageDisplay>().messageLabel.text;
    }
}

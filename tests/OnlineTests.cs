using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Galaxy.Api;
using LeaderboardStandIn;
using UnityEngine;
using Xunit;
using Filter = LeaderboardTypes.LeaderboardFilter;

// What the online tests share: the leaderboard server stand-in, started in-process on a free port with the game
// pointed at it; the player's consent; waiting in real time for the server; a replay packed as ReplayManager packs it.
public abstract class OnlineTest : EventTest, IDisposable
{
    protected const Leaderboard Board = Leaderboard.Drift_Track_1;
    protected readonly LeaderboardServer server = new LeaderboardServer(0);

    protected OnlineTest()
    {
        Environment.SetEnvironmentVariable("DRIFT_LEADERBOARD_URL", server.Url);
        Relaunch();
    }

    void IDisposable.Dispose()
    {
        server.Dispose();
        Environment.SetEnvironmentVariable("DRIFT_LEADERBOARD_URL", null);
        Dispose();
    }

    // The player has answered the consent screen with yes; starts the game and waits for the web leaderboard.
    protected void StartOnline()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 1);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, 1);
        SaveGame.Save();
        Relaunch();
        StartGame();
        LeaderboardsConnection connection = UnityEngine.Object.FindObjectOfType<LeaderboardsConnection>();
        Assert.True(Wait(connection.HasLeaderboardConnection));
    }

    // Runs frames until the condition holds, giving the server real time to answer.
    protected static bool Wait(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.ElapsedMilliseconds > 5000)
            {
                return false;
            }
            Engine.RunFrames(1);
            Thread.Sleep(1);
        }
        return true;
    }

    // A replay as ReplayManager packs it (GZip of version, board, car, livery, colour, wheel count, key count, then per
    // key time, position, rotation, velocity, angular velocity, wheel slips), with the last `cut` bytes left out.
    // Car 0 in livery 1 and colour 2 drives along the x axis, half a metre a key, 60 keys a second.
    protected static byte[] PackedReplay(int keys, int version = 1, int car = 0, int cut = 0)
    {
        MemoryStream raw = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(raw);
        foreach (int value in new[] { version, (int)Board, car, 1, 2, 4, keys })
        {
            writer.Write(value);
        }
        for (int k = 0; k < keys; k++)
        {
            writer.Write(k / 60f);
            for (int i = 0; i < 3 + 4 + 3 + 3 + 4; i++)
            {
                writer.Write(i == 6 ? 1f : i == 0 ? k * 0.5f : 0f);
            }
        }
        MemoryStream packed = new MemoryStream();
        using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress))
        {
            gzip.Write(raw.ToArray(), 0, (int)raw.Length - cut);
        }
        return packed.ToArray();
    }
}

// J26 (stats and achievements on the GOG stand-in), and the rules the online jobs rest on: the web leaderboard
// reached through Platform.Get() (PlatformGOG, LeaderboardsConnection) on the leaderboard server stand-in: uploads
// and best scores, the filters' rows, replays and ghosts, the server failing, consent off; bad replay data.
public class OnlineTests : OnlineTest
{

    [Fact]
    public void StatsCountedInPlayUnlockTheirAchievementsOnGalaxy()
    {
        StartRun(11); // Driftkhana_Track_1, 120 s
        for (int donuts = 1; donuts <= 5; donuts++)
        {
            Assert.False(Achieved(GameAchievementNames.JellyFilledDonuts));
            DriveThrough("Obstacles/Donut/Trigger");
            Engine.RunSeconds(12f); // the donut's cooldown
        }
        Assert.Equal(5, GalaxyInstance.Stats().GetStatInt(GameStatNames.DonutCount));
        Assert.True(Achieved(GameAchievementNames.JellyFilledDonuts));
        Assert.False(Achieved(GameAchievementNames.BaconDonuts));
        AssertNoErrors();
    }

    [Fact]
    public void AScoreGoesUpWithItsReplayAndOnlyABetterOneReplacesIt()
    {
        StartOnline();
        byte[] rivalReplay = PackedReplay(10);
        server.AddEntry("drift_track_1", "7", "rival", 900, 1, rivalReplay);
        Assert.Equal(0, Ask(Platform.Get().GetPlayerRank));
        Assert.Empty(Rows(Filter.OnlyMe));
        Assert.Equal("Failed to get replay data.", Ghost(LeaderboardTypes.GhostCarFilterType.OnlyMe));

        byte[] replay = PackedReplay(30);
        Assert.Equal("new best, replay up", Upload(500, replay));
        Assert.Equal("no improvement, no replay", Upload(400, PackedReplay(5)));

        Assert.Equal(2, Ask(Platform.Get().GetPlayerRank));
        Assert.Equal(2, Ask(Platform.Get().GetNumberOfEntriesInLeaderboard));
        LeaderboardTypes.LeaderboardEntry mine = Assert.Single(Rows(Filter.OnlyMe));
        Assert.Equal((2, 500, "player", 3), (mine.rank, mine.score, mine.platformUserName, mine.scoreDetails));
        Assert.Equal(replay, Download(mine));
        Assert.Equal(30, ReplayManager.GetReplayDataFromCompressedBuffer(Download(mine)).keys.Count);
        Assert.Equal(replay, Ghost(LeaderboardTypes.GhostCarFilterType.OnlyMe));
        Assert.Equal(rivalReplay, Ghost(LeaderboardTypes.GhostCarFilterType.Global));
        AssertNoErrors();
    }

    // Eleven rivals score 1100, 1000 ... 100; the player's 650 ranks 6th. PlatformGOG's friends are the player alone.
    [Theory]
    [InlineData(Filter.Global, "rival1 rival2 rival3 rival4 rival5 player rival6 rival7")]
    [InlineData(Filter.AroundUser, "rival3 rival4 rival5 player rival6 rival7 rival8 rival9")]
    [InlineData(Filter.Friends, "player")]
    [InlineData(Filter.OnlyMe, "player")]
    public void EachFilterGivesItsRows(Filter filter, string names)
    {
        StartOnline();
        for (int i = 1; i <= 11; i++)
        {
            server.AddEntry("drift_track_1", i.ToString(), "rival" + i, 1200 - 100 * i, i % 6);
        }
        Upload(650, PackedReplay(3));

        LeaderboardTypes.LeaderboardEntry[] rows = Rows(filter);

        Assert.Equal(names, string.Join(" ", rows.Select(row => row.platformUserName)));
        Assert.Equal(Enumerable.Range(rows[0].rank, rows.Length), rows.Select(row => row.rank));
        LeaderboardTypes.LeaderboardEntry mine = rows.Single(row => row.platformUserName == "player");
        Assert.Equal((6, 650, 3), (mine.rank, mine.score, mine.scoreDetails));
        Assert.All(rows, row => Assert.Equal(row.platformUserName == "player", !string.IsNullOrEmpty(row.replayInfo)));
        AssertNoErrors();
    }

    // GAPS.md section 3: a request that gets no answer, or an error status such as 503 with an error page, must end in
    // the caller's onFail.
    [Theory]
    [InlineData("rows")]
    [InlineData("count")]
    [InlineData("rank")]
    [InlineData("upload")]
    [InlineData("replay")]
    [InlineData("ghost")]
    [InlineData("rows", true)]
    [InlineData("count", true)]
    [InlineData("rank", true)]
    [InlineData("upload", true)]
    [InlineData("replay", true)]
    [InlineData("ghost", true)]
    public void WhenTheServerStopsOrIsUnavailableEveryRequestFails(string request, bool unavailable = false)
    {
        StartOnline();
        server.Dispose();
        using UnavailableServer maintenance = unavailable ? new UnavailableServer(server.Url) : null;

        string error = null;
        PlatformAPIFailed onFail = message => error = message;
        switch (request)
        {
            case "rows": Platform.Get().GetLeaderboardEntries(Board, Filter.Global, (rows, board, filter) => error = "rows came", onFail); break;
            case "count": Platform.Get().GetNumberOfEntriesInLeaderboard(Board, count => error = "count came", onFail); break;
            case "rank": Platform.Get().GetPlayerRank(Board, rank => error = "rank came", onFail); break;
            case "upload": Platform.Get().UploadScore(Board, 500, new[] { 3 }, PackedReplay(3), best => { }, onFail, () => error = "ghost went", onFail); break;
            case "replay": Platform.Get().DownloadReplayForLeaderboardEntry(Board, new LeaderboardTypes.LeaderboardEntry { replayInfo = "replay0" }, data => error = "replay came", onFail); break;
            case "ghost": Platform.Get().GetBestReplayForLeaderboard(Board, LeaderboardTypes.GhostCarFilterType.Global, (board, filter, data) => error = "ghost came", onFail); break;
        }

        Assert.True(Wait(() => error != null));
        Assert.DoesNotContain("came", error);
        Assert.DoesNotContain("went", error);
        Assert.NotEmpty(Engine.Errors);
    }

    // Not yet answered, or declined: the game asks nothing of the web server and keeps to the GOG boards.
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 0)]
    public void WithoutConsentTheGameKeepsToTheGOGBoards(int answered, int agreed)
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, answered);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, agreed);
        SaveGame.Save();
        Relaunch();
        StartGame();
        server.AddEntry("drift_track_1", "7", "web rival", 900, 1);
        GalaxyInstance.AddLeaderboardEntry(Board.ToString(), GalaxyInstance.AddFriend("gog rival"), 700, new byte[] { 2 });

        Assert.Equal("new best, no server", Upload(500, PackedReplay(3)));
        Assert.Equal("gog rival player", string.Join(" ", Rows(Filter.Global).Select(row => row.platformUserName)));
        Assert.Equal(2, Ask(Platform.Get().GetPlayerRank));
        Assert.Equal("The online leaderboard is not available.", Ghost(LeaderboardTypes.GhostCarFilterType.Global));
        Assert.Equal(0, server.RequestCount);
        AssertNoErrors();
    }

    // A server that answers its ping with 503 is not reached: the game keeps to the GOG boards.
    [Fact]
    public void WhenTheServerIsUnavailableTheGameKeepsToTheGOGBoards()
    {
        server.Dispose();
        using UnavailableServer maintenance = new UnavailableServer(server.Url);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 1);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, 1);
        SaveGame.Save();
        Relaunch();
        StartGame();
        GalaxyInstance.AddLeaderboardEntry(Board.ToString(), GalaxyInstance.AddFriend("gog rival"), 700, new byte[] { 2 });
        Wait(() => maintenance.Answered > 0 && Engine.Errors.Count > 0); // the ping's answer is in, and logged as an error

        Assert.Equal("new best, no server", Upload(500, PackedReplay(3)));
        Assert.Equal("gog rival player", string.Join(" ", Rows(Filter.Global).Select(row => row.platformUserName)));
    }

    // The GOG leaderboards disabled and enabled again still hear the SDK's replies.
    [Fact]
    public void TheGOGBoardsStillAnswerAfterTheirComponentIsEnabledAgain()
    {
        StartGame();
        GOGLeaderboards leaderboards = UnityEngine.Object.FindObjectOfType<GOGLeaderboards>();
        leaderboards.enabled = false;
        Engine.RunFrames(1);
        leaderboards.enabled = true;
        GalaxyInstance.AddLeaderboardEntry(Board.ToString(), GalaxyInstance.AddFriend("gog rival"), 700, new byte[] { 2 });

        Assert.Equal("gog rival", string.Join(" ", Rows(Filter.Global).Select(row => row.platformUserName)));
        AssertNoErrors();
    }

    [Theory]
    [InlineData("not packed")]
    [InlineData("cut short")]
    [InlineData("a key missing")]
    [InlineData("another version")]
    [InlineData("an unknown car")]
    public void BadReplayDataIsRefused(string fault)
    {
        byte[] buffer = PackedReplay(20);
        switch (fault)
        {
            case "not packed": buffer = new byte[] { 1, 0, 0, 0, 9, 9, 9, 9 }; break;
            case "cut short": buffer = buffer.Take(buffer.Length / 2).ToArray(); break;
            case "a key missing": buffer = PackedReplay(20, cut: 1); break;
            case "another version": buffer = PackedReplay(20, version: 2); break;
            case "an unknown car": buffer = PackedReplay(20, car: 6); break;
        }

        Assert.NotNull(ReplayManager.GetReplayDataFromCompressedBuffer(PackedReplay(20)));
        Assert.Null(ReplayManager.GetReplayDataFromCompressedBuffer(buffer));
    }

    // A server down for maintenance: every request gets 503 Service Unavailable with an error page.
    private sealed class UnavailableServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private int answered;

        public UnavailableServer(string url)
        {
            listener.Prefixes.Add(url);
            listener.Start();
            listener.BeginGetContext(Answer, null);
        }

        public int Answered
        {
            get { return Volatile.Read(ref answered); }
        }

        private void Answer(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(Answer, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            byte[] page = Encoding.UTF8.GetBytes("<html><body><h1>503 Service Unavailable</h1></body></html>");
            context.Response.StatusCode = 503;
            context.Response.ContentType = "text/html";
            context.Response.OutputStream.Write(page, 0, page.Length);
            context.Response.Close();
            Interlocked.Increment(ref answered);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    // Uploads a score in car 3 as PointsManager does at the end of an event; says which callbacks came.
    private static string Upload(int score, byte[] replay)
    {
        string best = null, ghost = null;
        Platform.Get().UploadScore(Board, score, new[] { 3 }, replay,
            newBest => best = newBest ? "new best" : "no improvement", error => best = "failed: " + error,
            () => ghost = "replay up", error => ghost = error == "The online leaderboard is not available." ? "no server" : "no replay");
        Assert.True(Wait(() => best != null && ghost != null));
        return best + ", " + ghost;
    }

    private static LeaderboardTypes.LeaderboardEntry[] Rows(Filter filter)
    {
        LeaderboardTypes.LeaderboardEntry[] rows = Await<LeaderboardTypes.LeaderboardEntry[]>((done, fail) => Platform.Get().GetLeaderboardEntries(Board, filter,
            (entries, board, forFilter) => done(board == Board && forFilter == filter ? entries : null), fail));
        Assert.NotNull(rows);
        return rows;
    }

    private static int Ask(Action<Leaderboard, PlatformAPISuccessWithResult<int>, PlatformAPIFailed> request)
    {
        return Await<int>((done, fail) => request(Board, value => done(value), fail));
    }

    private static byte[] Download(LeaderboardTypes.LeaderboardEntry entry)
    {
        return Await<byte[]>((done, fail) => Platform.Get().DownloadReplayForLeaderboardEntry(Board, entry, bytes => done(bytes), fail));
    }

    // Runs frames until the request's answer has come; fails with the request's error if that came instead.
    private static T Await<T>(Action<Action<T>, PlatformAPIFailed> request)
    {
        T answer = default(T);
        bool answered = false;
        string error = null;
        request(value => { answer = value; answered = true; }, message => error = message);
        Assert.True(Wait(() => answered || error != null), "no answer");
        Assert.Null(error);
        return answer;
    }

    // The ghost's replay bytes, or the error message.
    private static object Ghost(LeaderboardTypes.GhostCarFilterType type)
    {
        object result = null;
        Platform.Get().GetBestReplayForLeaderboard(Board, type, (board, filter, bytes) => result = bytes, error => result = error);
        Assert.True(Wait(() => result != null));
        return result;
    }
}

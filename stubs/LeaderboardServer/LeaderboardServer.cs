// Stand-in for the game's web leaderboard server: the endpoints LeaderboardsConnection calls, answered from memory
// on 127.0.0.1 (nothing is kept beyond the process). Paths are positional, as LeaderboardsConnection builds them:
//   GET  ping                                                         {"result":0}
//   GET  leaderboard/<board>/0/<platform>/<userID>                    Top: the first 8 rows
//   GET  leaderboard/<board>/1/<platform>/<userID>                    AroundMe: ranks from 3 above the user to 4 below
//   GET  leaderboard/<board>/6/<platform>/<userID>/[<id>,<id>...]     Friends: the rows of the users listed
//   GET  leaderboard/<board>/3                                        Count: {"result":0,"count":n}
//   GET  leaderboard/<board>/4/<userID>                               PlayerRank: {"result":0,"rank":r} (0: no entry)
//   GET  leaderboard/<board>/5                                        NumberOne: {"result":0,"score":best}
//   GET  replayData/0/<board>, replayData/1/<replay id>, replayData/2/<board>/<userID>
//        the replay of the top entry, of that id, of the user's entry: its bytes, or 204 when there is none
//   POST userInfo (form: platformID, userID, userName)                {"result":0}
//   POST leaderboardEntry (form: leaderboardName, score, carID, platformID, userID, checksum)
//        checksum = SHA-256 hex of board + "SALT_PART_1" + score + "SALT_PART_2" + (carID + platformID) + "SALT_PART_3"
//        + userID; a bad one gets {"result":1}. The user's best per board is kept: a new best gets
//        {"result":0,"needReplayBlob":0,"replayBlob":"<id>"}, any other score {"result":0,"needReplayBlob":1}.
//   POST replayEntry/<id> (raw body)                                  stores the replay of that entry; 404 for an unknown id
// Rows are {"rank","score","userName","carID","replayData"} (replayData: the replay id once its replay is in, else "");
// ranks by score, highest first, equal scores in the order posted. Board names are taken as sent (lower case).
// Stand-in only: AddEntry puts another player's entry straight on a board; RequestCount counts the requests heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace LeaderboardStandIn
{
    public sealed class LeaderboardServer : IDisposable
    {
        private const int TopRows = 8;
        private const int RowsAbove = 3;
        private const int RowsBelow = 4;

        private class Entry
        {
            public string userID;
            public int score;
            public int carID;
            public long order;
            public string replayID;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly object gate = new object();
        private readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();
        private readonly Dictionary<string, string> userNames = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> replays = new Dictionary<string, byte[]>();
        private long nextOrder;
        private int requestCount;

        // Listens on 127.0.0.1 at the port given (0: any free port).
        public LeaderboardServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "LeaderboardServer" };
            thread.Start();
        }

        // The address to give the game (DRIFT_LEADERBOARD_URL), ending with '/'.
        public string Url { get; private set; }

        public int RequestCount
        {
            get { return Volatile.Read(ref requestCount); }
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (LeaderboardServer server = new LeaderboardServer(port))
            {
                Console.WriteLine("Leaderboard stand-in listening on " + server.Url + " (Ctrl+C stops it)");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        // Stand-in only: another player's entry, with its replay if one is given.
        public void AddEntry(string board, string userID, string userName, int score, int carID, byte[] replay = null)
        {
            lock (gate)
            {
                userNames[userID] = userName;
                Entry entry = Store(board.ToLowerInvariant(), userID, score, carID);
                if (replay != null)
                {
                    replays[entry.replayID] = replay;
                }
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                Interlocked.Increment(ref requestCount);
                try
                {
                    lock (gate)
                    {
                        Handle(context.Request, context.Response);
                    }
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    // A fault, or the server stopped under the request: the connection is dropped.
                    if (listener.IsListening)
                    {
                        Console.Error.WriteLine("LeaderboardServer: " + e);
                    }
                    context.Response.Abort();
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            for (int i = 0; i < path.Length; i++)
            {
                path[i] = Uri.UnescapeDataString(path[i]);
            }
            byte[] body;
            using (MemoryStream read = new MemoryStream())
            {
                request.InputStream.CopyTo(read);
                body = read.ToArray();
            }

            string route = request.HttpMethod + " " + path[0];
            switch (route)
            {
                case "GET ping":
                    Json(response, Reply(0));
                    break;
                case "GET leaderboard":
                    Json(response, path.Length >= 3 ? Leaderboard(path[1..]) : Reply(1));
                    break;
                case "GET replayData":
                    Replay(response, path);
                    break;
                case "POST userInfo":
                    Json(response, UserInfo(Form(body)));
                    break;
                case "POST leaderboardEntry":
                    Json(response, PostEntry(Form(body)));
                    break;
                case "POST replayEntry":
                    PostReplay(response, path.Length == 2 ? path[1] : null, body);
                    break;
                default:
                    response.StatusCode = 404;
                    break;
            }
        }

        // path: board, filter, then the filter's segments.
        private Dictionary<string, object> Leaderboard(string[] path)
        {
            List<Entry> ranked = Ranked(path[0]);
            Dictionary<string, object> reply = Reply(0);
            switch (path[1])
            {
                case "0":
                    reply["leaderboard"] = Rows(ranked, (entry, rank) => rank <= TopRows);
                    break;
                case "1":
                    int mine = RankOf(ranked, Segment(path, 3));
                    reply["leaderboard"] = Rows(ranked, (entry, rank) => mine > 0 && rank >= mine - RowsAbove && rank <= mine + RowsBelow);
                    break;
                case "6":
                    HashSet<string> friends = new HashSet<string>((Segment(path, 4) ?? "[]").Trim('[', ']').Split(','));
                    reply["leaderboard"] = Rows(ranked, (entry, rank) => friends.Contains(entry.userID));
                    break;
                case "3":
                    reply["count"] = ranked.Count;
                    break;
                case "4":
                    reply["rank"] = RankOf(ranked, Segment(path, 2));
                    break;
                case "5":
                    reply["score"] = ranked.Count > 0 ? ranked[0].score : 0;
                    break;
                default:
                    return Reply(1);
            }
            return reply;
        }

        private void Replay(HttpListenerResponse response, string[] path)
        {
            string filter = Segment(path, 1);
            string extension = Segment(path, 2);
            string replayID = null;
            if (filter == "1")
            {
                replayID = extension;
            }
            else if (filter == "0" || filter == "2")
            {
                List<Entry> ranked = Ranked(extension ?? string.Empty);
                Entry entry = filter == "0" ? (ranked.Count > 0 ? ranked[0] : null) : ranked.Find(e => e.userID == Segment(path, 3));
                replayID = entry != null ? entry.replayID : null;
            }
            byte[] replay;
            if (replayID == null || !replays.TryGetValue(replayID, out replay))
            {
                response.StatusCode = 204;
                return;
            }
            response.ContentType = "application/octet-stream";
            response.OutputStream.Write(replay, 0, replay.Length);
        }

        private Dictionary<string, object> UserInfo(Dictionary<string, string> form)
        {
            string userID, userName;
            if (!form.TryGetValue("userID", out userID) || !form.TryGetValue("userName", out userName))
            {
                return Reply(1);
            }
            userNames[userID] = userName;
            return Reply(0);
        }

        private Dictionary<string, object> PostEntry(Dictionary<string, string> form)
        {
            string board, userID, checksum;
            int score, carID, platformID;
            if (!form.TryGetValue("leaderboardName", out board) || !form.TryGetValue("userID", out userID)
                || !form.TryGetValue("checksum", out checksum)
                || !int.TryParse(Field(form, "score"), out score) || !int.TryParse(Field(form, "carID"), out carID)
                || !int.TryParse(Field(form, "platformID"), out platformID)
                || checksum != Checksum(board, score, carID, platformID, userID))
            {
                return Reply(1);
            }

            Dictionary<string, object> reply = Reply(0);
            Entry best = Ranked(board).Find(e => e.userID == userID);
            if (best != null && score <= best.score)
            {
                reply["needReplayBlob"] = 1;
                return reply;
            }
            if (best != null)
            {
                replays.Remove(best.replayID);
            }
            reply["needReplayBlob"] = 0;
            reply["replayBlob"] = Store(board, userID, score, carID).replayID;
            return reply;
        }

        private void PostReplay(HttpListenerResponse response, string replayID, byte[] body)
        {
            bool known = false;
            foreach (List<Entry> entries in boards.Values)
            {
                known |= entries.Exists(e => e.replayID == replayID);
            }
            if (!known)
            {
                response.StatusCode = 404;
                return;
            }
            replays[replayID] = body;
            Json(response, Reply(0));
        }

        private Entry Store(string board, string userID, int score, int carID)
        {
            List<Entry> entries;
            if (!boards.TryGetValue(board, out entries))
            {
                entries = new List<Entry>();
                boards[board] = entries;
            }
            Entry entry = entries.Find(e => e.userID == userID);
            if (entry == null)
            {
                entry = new Entry { userID = userID };
                entries.Add(entry);
            }
            entry.score = score;
            entry.carID = carID;
            entry.order = nextOrder++;
            entry.replayID = "replay" + entry.order;
            return entry;
        }

        private List<Entry> Ranked(string board)
        {
            List<Entry> entries;
            List<Entry> ranked = boards.TryGetValue(board, out entries) ? new List<Entry>(entries) : new List<Entry>();
            ranked.Sort((a, b) => a.score != b.score ? b.score.CompareTo(a.score) : a.order.CompareTo(b.order));
            return ranked;
        }

        private static int RankOf(List<Entry> ranked, string userID)
        {
            return ranked.FindIndex(e => e.userID == userID) + 1;
        }

        private List<Dictionary<string, object>> Rows(List<Entry> ranked, Func<Entry, int, bool> wanted)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            for (int i = 0; i < ranked.Count; i++)
            {
                Entry entry = ranked[i];
                if (wanted(entry, i + 1))
                {
                    string userName;
                    rows.Add(new Dictionary<string, object>
                    {
                        { "rank", i + 1 },
                        { "score", entry.score },
                        { "userName", userNames.TryGetValue(entry.userID, out userName) ? userName : string.Empty },
                        { "carID", entry.carID },
                        { "replayData", replays.ContainsKey(entry.replayID) ? entry.replayID : string.Empty }
                    });
                }
            }
            return rows;
        }

        private static string Checksum(string board, int score, int carID, int platformID, string userID)
        {
            string text = board.ToLowerInvariant() + "SALT_PART_1" + score + "SALT_PART_2" + (carID + platformID) + "SALT_PART_3" + userID;
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        private static Dictionary<string, object> Reply(int result)
        {
            return new Dictionary<string, object> { { "result", result } };
        }

        private static string Segment(string[] path, int index)
        {
            return index < path.Length ? path[index] : null;
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : null;
        }

        private static Dictionary<string, string> Form(byte[] body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                form[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return form;
        }

        private static void Json(HttpListenerResponse response, object reply)
        {
            byte[] text = JsonSerializer.SerializeToUtf8Bytes(reply);
            response.ContentType = "application/json";
            response.OutputStream.Write(text, 0, text.Length);
        }
    }
}

// Stand-in for the GOG Galaxy SDK's stats interface (Galaxy.Api.IStats): the signed-in user's int and float stats,
// achievements (unlocked flag and unlock time), and leaderboards (best score per user with its detail bytes),
// all in memory. Requests are answered through GalaxyInstance's reply queue, as the SDK answers them.
using System;
using System.Collections.Generic;

namespace Galaxy.Api
{
    public class IStats
    {
        private class Achievement
        {
            public bool unlocked;
            public uint unlockTime;
        }

        private class Entry
        {
            public GalaxyID user;
            public int score;
            public byte[] details;
            public long order;
        }

        private class Board
        {
            public LeaderboardSortMethod sortMethod;
            public readonly List<Entry> entries = new List<Entry>();
        }

        private readonly GalaxyID localUser;
        private bool statsRetrieved;
        private readonly Dictionary<string, int> intStats = new Dictionary<string, int>();
        private readonly Dictionary<string, float> floatStats = new Dictionary<string, float>();
        private readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        private readonly Dictionary<string, Board> boards = new Dictionary<string, Board>();
        private readonly HashSet<string> retrievedBoards = new HashSet<string>();
        private List<Entry> requestedEntries = new List<Entry>();
        private List<uint> requestedRanks = new List<uint>();
        private long nextOrder;

        internal IStats(GalaxyID localUser)
        {
            this.localUser = localUser;
        }

        // ---- Stats and achievements ----

        public void RequestUserStatsAndAchievements()
        {
            GalaxyInstance.Reply(() =>
            {
                statsRetrieved = true;
                GalaxyInstance.Notify<IUserStatsAndAchievementsRetrieveListener>(null, l => l.OnUserStatsAndAchievementsRetrieveSuccess(localUser));
            });
        }

        public void StoreStatsAndAchievements()
        {
            bool stored = statsRetrieved;
            GalaxyInstance.Reply(() =>
            {
                if (stored)
                {
                    GalaxyInstance.Notify<IStatsAndAchievementsStoreListener>(null, l => l.OnUserStatsAndAchievementsStoreSuccess());
                }
                else
                {
                    GalaxyInstance.Notify<IStatsAndAchievementsStoreListener>(null,
                        l => l.OnUserStatsAndAchievementsStoreFailure(IStatsAndAchievementsStoreListener.FailureReason.FAILURE_REASON_UNDEFINED));
                }
            });
        }

        public int GetStatInt(string name)
        {
            RequireStats();
            int value;
            return intStats.TryGetValue(name, out value) ? value : 0;
        }

        public float GetStatFloat(string name)
        {
            RequireStats();
            float value;
            return floatStats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetStatInt(string name, int value)
        {
            RequireStats();
            intStats[name] = value;
        }

        public void SetStatFloat(string name, float value)
        {
            RequireStats();
            floatStats[name] = value;
        }

        public void GetAchievement(string name, ref bool unlocked, ref uint unlockTime)
        {
            RequireStats();
            Achievement achievement;
            achievements.TryGetValue(name, out achievement);
            unlocked = achievement != null && achievement.unlocked;
            unlockTime = achievement != null ? achievement.unlockTime : 0;
        }

        public void SetAchievement(string name)
        {
            RequireStats();
            Achievement achievement = GetOrAddAchievement(name);
            if (achievement.unlocked)
            {
                return;
            }
            achievement.unlocked = true;
            achievement.unlockTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            GalaxyInstance.Reply(() => GalaxyInstance.Notify<IAchievementChangeListener>(null, l => l.OnAchievementUnlocked(name)));
        }

        // An achievement's display name and description are its key.
        public string GetAchievementDisplayName(string name)
        {
            RequireStats();
            return name;
        }

        public string GetAchievementDescription(string name)
        {
            RequireStats();
            return name;
        }

        private Achievement GetOrAddAchievement(string name)
        {
            Achievement achievement;
            if (!achievements.TryGetValue(name, out achievement))
            {
                achievement = new Achievement();
                achievements[name] = achievement;
            }
            return achievement;
        }

        private void RequireStats()
        {
            if (!statsRetrieved)
            {
                throw new GalaxyInstance.Error("Stats and achievements of the user have not been retrieved yet");
            }
        }

        // ---- Leaderboards ----

        // Retrieves the definitions of every leaderboard there is, so that all of them can be used.
        public void RequestLeaderboards()
        {
            GalaxyInstance.Reply(() =>
            {
                retrievedBoards.UnionWith(boards.Keys);
                GalaxyInstance.Notify<ILeaderboardsRetrieveListener>(null, l => l.OnLeaderboardsRetrieveSuccess());
            });
        }

        public void FindOrCreateLeaderboard(string name, string displayName, LeaderboardSortMethod sortMethod, LeaderboardDisplayType displayType,
            ILeaderboardRetrieveListener listener)
        {
            GalaxyInstance.Reply(() =>
            {
                GetOrAddBoard(name, sortMethod);
                retrievedBoards.Add(name);
                GalaxyInstance.Notify(listener, l => l.OnLeaderboardRetrieveSuccess(name));
            });
        }

        public uint GetLeaderboardEntryCount(string name)
        {
            return (uint)RequireBoard(name).entries.Count;
        }

        // rangeStart and rangeEnd are 0-based positions in the ranking, both included.
        public void RequestLeaderboardEntriesGlobal(string name, uint rangeStart, uint rangeEnd)
        {
            Board board = RequireBoard(name);
            GalaxyInstance.Reply(() =>
            {
                List<Entry> ranked = Ranked(board);
                int last = (int)Math.Min(rangeEnd, (uint)int.MaxValue);
                ReplyEntries(name, ranked, i => i >= rangeStart && i <= last);
            });
        }

        // An empty user id means the signed-in user; a user with no score gets FAILURE_REASON_NOT_FOUND.
        public void RequestLeaderboardEntriesAroundUser(string name, uint countBefore, uint countAfter, GalaxyID userID)
        {
            Board board = RequireBoard(name);
            GalaxyID user = userID == null || userID.ToUint64() == 0 ? localUser : userID;
            GalaxyInstance.Reply(() =>
            {
                List<Entry> ranked = Ranked(board);
                int position = ranked.FindIndex(e => e.user.Equals(user));
                ReplyEntries(name, ranked, i => position >= 0 && i >= position - (long)countBefore && i <= position + (long)countAfter);
            });
        }

        public void RequestLeaderboardEntriesForUsers(string name, ref GalaxyID[] userArray)
        {
            Board board = RequireBoard(name);
            HashSet<GalaxyID> users = new HashSet<GalaxyID>(userArray ?? new GalaxyID[0]);
            GalaxyInstance.Reply(() =>
            {
                List<Entry> ranked = Ranked(board);
                ReplyEntries(name, ranked, i => users.Contains(ranked[i].user));
            });
        }

        // Reads entry `index` of the last entries retrieved; up to detailsSize detail bytes are copied into details.
        public void GetRequestedLeaderboardEntryWithDetails(uint index, ref uint rank, ref int score, byte[] details, uint detailsSize,
            ref uint outDetailsSize, ref GalaxyID userID)
        {
            if (index >= requestedEntries.Count)
            {
                throw new GalaxyInstance.Error("No requested leaderboard entry at index " + index);
            }
            Entry entry = requestedEntries[(int)index];
            rank = requestedRanks[(int)index];
            score = entry.score;
            userID = entry.user;
            int copied = Math.Min(entry.details.Length, (int)Math.Min(detailsSize, (uint)(details == null ? 0 : details.Length)));
            if (copied > 0)
            {
                Array.Copy(entry.details, details, copied);
            }
            outDetailsSize = (uint)copied;
        }

        // Keeps the user's best score (by the board's sort order) unless forceUpdate; ranks are 1-based, 0 = none before.
        public void SetLeaderboardScoreWithDetails(string name, int score, byte[] details, uint detailsSize, bool forceUpdate,
            ILeaderboardScoreUpdateListener listener)
        {
            Board board = RequireBoard(name);
            byte[] kept = new byte[Math.Min((int)detailsSize, details == null ? 0 : details.Length)];
            if (kept.Length > 0)
            {
                Array.Copy(details, kept, kept.Length);
            }
            GalaxyInstance.Reply(() =>
            {
                Entry entry = board.entries.Find(e => e.user.Equals(localUser));
                if (entry != null && !forceUpdate && !IsBetter(board, score, entry.score))
                {
                    GalaxyInstance.Notify(listener,
                        l => l.OnLeaderboardScoreUpdateFailure(name, score, ILeaderboardScoreUpdateListener.FailureReason.FAILURE_REASON_NO_IMPROVEMENT));
                    return;
                }
                uint oldRank = entry == null ? 0 : RankOf(board, entry);
                entry = StoreEntry(name, localUser, score, kept, board.sortMethod);
                uint newRank = RankOf(board, entry);
                GalaxyInstance.Notify(listener, l => l.OnLeaderboardScoreUpdateSuccess(name, score, oldRank, newRank));
            });
        }

        internal void PutEntry(string name, GalaxyID user, int score, byte[] details, LeaderboardSortMethod sortMethodIfNew)
        {
            StoreEntry(name, user, score, details, sortMethodIfNew);
        }

        private Entry StoreEntry(string name, GalaxyID user, int score, byte[] details, LeaderboardSortMethod sortMethodIfNew)
        {
            Board board = GetOrAddBoard(name, sortMethodIfNew);
            Entry entry = board.entries.Find(e => e.user.Equals(user));
            if (entry == null)
            {
                entry = new Entry { user = user };
                board.entries.Add(entry);
            }
            entry.score = score;
            entry.details = details;
            entry.order = nextOrder++;
            return entry;
        }

        private Board GetOrAddBoard(string name, LeaderboardSortMethod sortMethod)
        {
            Board board;
            if (!boards.TryGetValue(name, out board))
            {
                board = new Board { sortMethod = sortMethod };
                boards[name] = board;
            }
            return board;
        }

        private Board RequireBoard(string name)
        {
            if (name == null || !retrievedBoards.Contains(name))
            {
                throw new GalaxyInstance.Error("Leaderboard " + name + " has not been found or created in this session");
            }
            return boards[name];
        }

        private static bool IsBetter(Board board, int score, int than)
        {
            return board.sortMethod == LeaderboardSortMethod.LEADERBOARD_SORT_METHOD_ASCENDING ? score < than : score > than;
        }

        // Best first; equal scores in the order they were set.
        private static List<Entry> Ranked(Board board)
        {
            List<Entry> ranked = new List<Entry>(board.entries);
            ranked.Sort((a, b) =>
            {
                int byScore = board.sortMethod == LeaderboardSortMethod.LEADERBOARD_SORT_METHOD_ASCENDING ? a.score.CompareTo(b.score) : b.score.CompareTo(a.score);
                return byScore != 0 ? byScore : a.order.CompareTo(b.order);
            });
            return ranked;
        }

        private static uint RankOf(Board board, Entry entry)
        {
            return (uint)Ranked(board).IndexOf(entry) + 1;
        }

        private void ReplyEntries(string name, List<Entry> ranked, Func<int, bool> wanted)
        {
            requestedEntries = new List<Entry>();
            requestedRanks = new List<uint>();
            for (int i = 0; i < ranked.Count; i++)
            {
                if (wanted(i))
                {
                    requestedEntries.Add(ranked[i]);
                    requestedRanks.Add((uint)i + 1);
                }
            }
            uint count = (uint)requestedEntries.Count;
            if (count == 0)
            {
                GalaxyInstance.Notify<ILeaderboardEntriesRetrieveListener>(null,
                    l => l.OnLeaderboardEntriesRetrieveFailure(name, ILeaderboardEntriesRetrieveListener.FailureReason.FAILURE_REASON_NOT_FOUND));
            }
            else
            {
                GalaxyInstance.Notify<ILeaderboardEntriesRetrieveListener>(null, l => l.OnLeaderboardEntriesRetrieveSuccess(name, count));
            }
        }
    }
}

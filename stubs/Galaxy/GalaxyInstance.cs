// Stand-in for the GOG Galaxy SDK (Galaxy.Api): one signed-in user (name from the environment variable GOG_USER_NAME,
// default "player"); stats, achievements and leaderboards kept in memory. As in the SDK, replies do not come at
// once: they are queued and delivered to listeners when GalaxyInstance.ProcessData() is called (the game calls it
// each frame). A call that the SDK refuses (stats not yet retrieved, a leaderboard not yet found) throws
// GalaxyInstance.Error.
using System;
using System.Collections.Generic;

namespace Galaxy.Api
{
    public enum LeaderboardSortMethod
    {
        LEADERBOARD_SORT_METHOD_ASCENDING,
        LEADERBOARD_SORT_METHOD_DESCENDING
    }

    public enum LeaderboardDisplayType
    {
        LEADERBOARD_DISPLAY_TYPE_TIME_MILLISECONDS
    }

    public class GalaxyID
    {
        private readonly ulong id;

        // An empty id; where a user is asked for, it means the signed-in user.
        public GalaxyID()
        {
        }

        public GalaxyID(ulong id)
        {
            this.id = id;
        }

        public ulong ToUint64()
        {
            return id;
        }

        public override string ToString()
        {
            return id.ToString();
        }

        public override bool Equals(object obj)
        {
            GalaxyID other = obj as GalaxyID;
            return other != null && other.id == id;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }
    }

    public static class GalaxyInstance
    {
        public class Error : Exception
        {
            public Error(string message) : base(message)
            {
            }
        }

        private const ulong FirstUserId = 48000000000000001;

        private static readonly List<GalaxyTypeAwareListener> listeners = new List<GalaxyTypeAwareListener>();
        private static readonly Queue<Action> replies = new Queue<Action>();
        private static IStats stats;
        private static IFriends friends;
        private static IUser user;
        private static ulong nextUserId;

        static GalaxyInstance()
        {
            Reset();
        }

        public static IFriends Friends()
        {
            return friends;
        }

        public static IStats Stats()
        {
            return stats;
        }

        public static IUser User()
        {
            return user;
        }

        // Delivers the replies queued so far; the game calls it each frame (PlatformGOG).
        // Replies queued by the listeners it calls wait for the next call.
        public static void ProcessData()
        {
            int count = replies.Count;
            for (int i = 0; i < count && replies.Count > 0; i++)
            {
                replies.Dequeue()();
            }
        }

        // Stand-in only: starts afresh: a new signed-in user (GOG_USER_NAME read again), no stats, achievements,
        // leaderboards, friends, listeners or queued replies.
        public static void Reset()
        {
            string userName = Environment.GetEnvironmentVariable("GOG_USER_NAME");
            if (string.IsNullOrEmpty(userName))
            {
                userName = "player";
            }
            listeners.Clear();
            replies.Clear();
            nextUserId = FirstUserId;
            user = new IUser(new GalaxyID(nextUserId++));
            friends = new IFriends();
            friends.SetName(user.GetGalaxyID(), userName);
            stats = new IStats(user.GetGalaxyID());
        }

        // Stand-in only: another user with the given name, whom GetFriendPersonaName knows.
        public static GalaxyID AddFriend(string personaName)
        {
            GalaxyID user = new GalaxyID(nextUserId++);
            friends.SetName(user, personaName);
            return user;
        }

        // Stand-in only: puts a user's score straight on a leaderboard (made with the given sort order if new).
        public static void AddLeaderboardEntry(string leaderboardName, GalaxyID user, int score, byte[] details = null,
            LeaderboardSortMethod sortMethodIfNew = LeaderboardSortMethod.LEADERBOARD_SORT_METHOD_ASCENDING)
        {
            stats.PutEntry(leaderboardName, user, score, details ?? new byte[0], sortMethodIfNew);
        }

        internal static void Register(GalaxyTypeAwareListener listener)
        {
            listeners.Add(listener);
        }

        internal static void Unregister(GalaxyTypeAwareListener listener)
        {
            listeners.Remove(listener);
        }

        internal static void Reply(Action reply)
        {
            replies.Enqueue(reply);
        }

        // The listener passed to the call hears the reply; without one, every registered global listener of the kind.
        internal static void Notify<T>(T specific, Action<T> call) where T : GalaxyTypeAwareListener
        {
            if (specific != null)
            {
                call(specific);
                return;
            }
            foreach (GalaxyTypeAwareListener listener in listeners.ToArray())
            {
                if (listener is T && listeners.Contains(listener))
                {
                    call((T)listener);
                }
            }
        }
    }

    public class IFriends
    {
        private readonly Dictionary<GalaxyID, string> names = new Dictionary<GalaxyID, string>();

        internal IFriends()
        {
        }

        internal void SetName(GalaxyID user, string name)
        {
            names[user] = name;
        }

        // The name of the signed-in user or of a known user; empty for anyone else.
        public string GetFriendPersonaName(GalaxyID userID)
        {
            string name;
            return userID != null && names.TryGetValue(userID, out name) ? name : string.Empty;
        }
    }
}

// Stand-in for the GOG Galaxy SDK's listener classes (Galaxy.Api). As in the SDK, the I*Listener types are abstract
// classes; a Global*Listener registers itself when made and hears every reply of its kind until disposed;
// any other listener hears only the call it was passed to. A FailureReason holds only the reasons the stand-in
// reports: none where it never fails.
using System;

namespace Galaxy.Api
{
    public abstract class GalaxyTypeAwareListener : IDisposable
    {
        public virtual void Dispose()
        {
            GalaxyInstance.Unregister(this);
        }
    }

    public abstract class IUserStatsAndAchievementsRetrieveListener : GalaxyTypeAwareListener
    {
        public enum FailureReason
        {
        }

        public abstract void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID);
        public abstract void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, FailureReason failureReason);
    }

    public abstract class IStatsAndAchievementsStoreListener : GalaxyTypeAwareListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_UNDEFINED
        }

        public abstract void OnUserStatsAndAchievementsStoreSuccess();
        public abstract void OnUserStatsAndAchievementsStoreFailure(FailureReason failureReason);
    }

    public abstract class IAchievementChangeListener : GalaxyTypeAwareListener
    {
        public abstract void OnAchievementUnlocked(string name);
    }

    public abstract class ILeaderboardsRetrieveListener : GalaxyTypeAwareListener
    {
        public enum FailureReason
        {
        }

        public abstract void OnLeaderboardsRetrieveSuccess();
        public abstract void OnLeaderboardsRetrieveFailure(FailureReason failureReason);
    }

    public abstract class ILeaderboardRetrieveListener : GalaxyTypeAwareListener
    {
        public enum FailureReason
        {
        }

        public abstract void OnLeaderboardRetrieveSuccess(string name);
        public abstract void OnLeaderboardRetrieveFailure(string name, FailureReason failureReason);
    }

    public abstract class ILeaderboardEntriesRetrieveListener : GalaxyTypeAwareListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_NOT_FOUND
        }

        public abstract void OnLeaderboardEntriesRetrieveSuccess(string name, uint entryCount);
        public abstract void OnLeaderboardEntriesRetrieveFailure(string name, FailureReason failureReason);
    }

    public abstract class ILeaderboardScoreUpdateListener : GalaxyTypeAwareListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_NO_IMPROVEMENT
        }

        public abstract void OnLeaderboardScoreUpdateSuccess(string name, int score, uint oldRank, uint newRank);
        public abstract void OnLeaderboardScoreUpdateFailure(string name, int score, FailureReason failureReason);
    }

    public abstract class GlobalUserStatsAndAchievementsRetrieveListener : IUserStatsAndAchievementsRetrieveListener
    {
        protected GlobalUserStatsAndAchievementsRetrieveListener()
        {
            GalaxyInstance.Register(this);
        }
    }

    public abstract class GlobalStatsAndAchievementsStoreListener : IStatsAndAchievementsStoreListener
    {
        protected GlobalStatsAndAchievementsStoreListener()
        {
            GalaxyInstance.Register(this);
        }
    }

    public abstract class GlobalAchievementChangeListener : IAchievementChangeListener
    {
        protected GlobalAchievementChangeListener()
        {
            GalaxyInstance.Register(this);
        }
    }

    public abstract class GlobalLeaderboardsRetrieveListener : ILeaderboardsRetrieveListener
    {
        protected GlobalLeaderboardsRetrieveListener()
        {
            GalaxyInstance.Register(this);
        }
    }

    public abstract class GlobalLeaderboardEntriesRetrieveListener : ILeaderboardEntriesRetrieveListener
    {
        protected GlobalLeaderboardEntriesRetrieveListener()
        {
            GalaxyInstance.Register(this);
        }
    }

    public abstract class GlobalLeaderboardScoreUpdateListener : ILeaderboardScoreUpdateListener
    {
        protected GlobalLeaderboardScoreUpdateListener()
        {
            GalaxyInstance.Register(this);
        }
    }
}

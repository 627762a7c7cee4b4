// Stand-in for Unity's Social API: no game service is reachable here, so the local user stays signed out, no score loads and no report goes through.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
    }

    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        int rank { get; }
        DateTime date { get; }
    }

    internal class LocalUser : ILocalUser
    {
        public string userName { get { return string.Empty; } }
        public string id { get { return string.Empty; } }
        public bool authenticated { get { return false; } }
        public bool underage { get { return false; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly ILocalUser localUser = new LocalUser();

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(new IScore[0]);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }

        /// <summary>
        /// Shows nothing in this stub, whereas Unity opens the platform's own leaderboard view.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
        }
    }
}

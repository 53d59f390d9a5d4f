// Stand-in for the platform's sign-in service (UnityEngine.Social, UnityEngine.SocialPlatforms):
// sign-in succeeds locally; scores and progress are kept here and reported; screens are reported as shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in");
                callback(true);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed => percentCompleted >= 100;
        }

        static LocalUser user = new LocalUser();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Debug.Log($"Social: score {score} reported to {board}");
            callback(true);
        }

        public static void ReportProgress(string id, double percent, Action<bool> callback)
        {
            progress[id] = percent;
            Debug.Log($"Social: achievement {id} {percent}%");
            callback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) =>
            callback(progress.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());

        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");
        public static void ShowAchievementsUI() => Debug.Log("Social: achievements shown");

        // テスト用：サインイン前、記録なしに戻す
        public static void Reset()
        {
            user = new LocalUser();
            progress.Clear();
            scores.Clear();
        }
    }
}

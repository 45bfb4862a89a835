// Stand-in for the Google Play Games sign-in service: Activate makes it Social.Active,
// Authenticate signs in a local player, reported scores and achievement progress are kept, and
// the leaderboard and achievements screens print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled = false;
        public static PlayGamesPlatform Instance;

        LocalUser user = new LocalUser();
        Dictionary<string, long> scores = new Dictionary<string, long>();
        Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return "Local Player"; } }
            public string id { get { return "local"; } }

            /// <summary>
            /// Sign-in here always succeeds at once with no prompt. The real service can fail and
            /// calls back later.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("[Play Games] signed in as " + userName);
                callback(true);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100; } }
            public DateTime lastReportedDate { get; set; }
        }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
                Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Console.WriteLine("[Play Games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Only a higher score replaces the kept one. A real Play Games leaderboard may instead
            // be configured so that smaller is better.
            if (user.authenticated && (!scores.ContainsKey(board) || scores[board] < score))
                scores[board] = score;
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
                achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
            callback(user.authenticated);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(new List<Achievement>(achievements.Values).ToArray());
        }

        public void ShowLeaderboardUI(string board)
        {
            long score;
            Console.WriteLine("[Play Games] leaderboard " + board + ": " + (scores.TryGetValue(board, out score) ? score.ToString() : "no score"));
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[Play Games] achievements: " + achievements.Count);
            foreach (Achievement achievement in achievements.Values)
                Console.WriteLine("[Play Games]   " + achievement.id + " " + achievement.percentCompleted + "%");
        }
    }
}

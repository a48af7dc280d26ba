// Stand-in for the platforms' game sign-in: Unity's Social API and Google Play Games. Sign-in
// succeeds as a local user; reports are accepted only while signed in and go to Host.Records.
using System;

namespace UnityEngine.SocialPlatforms {
    public class LocalUser {
        public bool authenticated { get; internal set; }

        /// <summary>
        /// Sign-in here always succeeds and calls back at once; on the real platforms it can fail
        /// and report false.
        /// </summary>
        public void Authenticate(Action<bool> callback) {
            this.authenticated = true;
            Host.Record("Signed in");
            callback(true);
        }
    }
}

namespace UnityEngine {
    using UnityEngine.SocialPlatforms;

    public static class Social {
        public static LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Report("Achievement " + achievementID + " at " + progress + "%", callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Report("Score " + score + " posted to " + board, callback);
        }

        public static void ShowAchievementsUI() { Report("Achievements shown", null); }
        public static void ShowLeaderboardUI() { Report("Leaderboard shown", null); }

        private static void Report(string what, Action<bool> callback) {
            if (localUser.authenticated) Host.Record(what);
            if (callback != null) callback(localUser.authenticated);
        }
    }
}

namespace GooglePlayGames {
    public class PlayGamesPlatform {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void SignOut() {
            UnityEngine.Social.localUser.authenticated = false;
            UnityEngine.Host.Record("Signed out");
        }
    }
}

// Stand-in for the Google Play Games plugin (sign-in and leaderboard service) and the Unity
// Social API it plugs into: sign-in succeeds; best scores per leaderboard and unlocked
// achievements are kept in memory while the program runs; its UIs print what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore {
        string formattedValue { get; }
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine {
    public static class Social {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI() {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI() {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace GooglePlayGames.BasicApi {
    public enum LeaderboardStart { PlayerCentered }

    public enum LeaderboardCollection { Public }

    public enum LeaderboardTimeSpan { AllTime }

    public class LeaderboardScoreData {
        public IScore PlayerScore { get; set; }
    }
}

namespace GooglePlayGames {
    public class PlayGamesScore : IScore {
        public PlayGamesScore(long value) {
            this.value = value;
        }

        public long value { get; private set; }

        public string formattedValue {
            get { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }
    }

    public class PlayGamesLocalUser : ILocalUser {
        private PlayGamesPlatform platform;

        public PlayGamesLocalUser(PlayGamesPlatform platform) {
            this.platform = platform;
        }

        /// <summary>
        /// Signs in and reports success at once, synchronously and every time, unlike Google Play
        /// Games, where sign-in runs asynchronously and can fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback) {
            platform.SignIn();
            callback?.Invoke(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform {
        private static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance {
            get {
                if (instance == null) {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static PlayGamesPlatform Activate() {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        private bool authenticated;
        private Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private List<string> unlocked = new List<string>();

        private PlayGamesPlatform() {
            localUser = new PlayGamesLocalUser(this);
        }

        public ILocalUser localUser { get; private set; }

        internal void SignIn() {
            authenticated = true;
        }

        public void SignOut() {
            authenticated = false;
        }

        public bool IsAuthenticated() {
            return authenticated;
        }

        /// <summary>
        /// Keeps only the best score for each board, in memory, and passes false to the callback
        /// while signed out; the plugin submits scores to the Play Games servers instead.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback) {
            if (authenticated && (!bestScores.ContainsKey(board) || score > bestScores[board])) {
                bestScores[board] = score;
            }
            callback?.Invoke(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (authenticated && progress >= 100.0 && !unlocked.Contains(achievementID)) {
                unlocked.Add(achievementID);
            }
            callback?.Invoke(authenticated);
        }

        /// <summary>
        /// Ignores start, rowCount, collection and timeSpan, and calls back at once with the best
        /// kept in memory, whereas the plugin queries the server with those settings.
        /// </summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
            // A player with no score on the board has no row: PlayerScore stays null.
            callback?.Invoke(new LeaderboardScoreData {
                PlayerScore = bestScores.TryGetValue(leaderboardId, out long best) ? new PlayGamesScore(best) : null
            });
        }

        public void ShowLeaderboardUI(string leaderboardId) {
            Console.WriteLine("[Play Games] leaderboard " + leaderboardId + ": best " + bestScores.GetValueOrDefault(leaderboardId));
        }

        public void ShowLeaderboardUI() {
            string boards = bestScores.Count == 0 ? "none"
                : string.Join(", ", bestScores.Select(pair => pair.Key + ": best " + pair.Value));
            Console.WriteLine("[Play Games] leaderboards: " + boards);
        }

        public void ShowAchievementsUI() {
            Console.WriteLine("[Play Games] achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
        }
    }
}

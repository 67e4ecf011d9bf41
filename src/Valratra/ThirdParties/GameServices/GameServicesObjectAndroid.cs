/*
 * Android implementation of GameServicesObject using the Google Play Games plugin through Unity's
 * Social API. Init activates PlayGamesPlatform, which makes it Social.Active, so Init must run
 * before the other calls. Sign-in results and loaded scores are reported through the stored
 * delegate.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Valratra.ThirdParties.GameServices
{
    public class GameServicesObjectAndroid : GameServicesObject
    {
        private GameServicesDelegate gameServicesDelegate;

        public void Init(GameServicesDelegate delegateObject)
        {
            gameServicesDelegate = delegateObject;
            PlayGamesPlatform.Activate();
        }

        public void Authenticate()
        {
            // The delegate receives the success flag of the sign-in attempt whether it succeeded
            // or failed.
            Social.localUser.Authenticate((bool success) =>
            {
                gameServicesDelegate.OnGameServicesAuthenticated(success);
            });
        }

        /// <summary>
        /// The cast holds only after Init has activated PlayGamesPlatform as Social.Active.
        /// </summary>
        public void SignOut()
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
        }

        public void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }

        public void ShowAllLeaderboardsUI()
        {
            Social.ShowLeaderboardUI();
        }

        public void ShowLeaderboardUI(string leaderboardID)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
        }

        public void UnlockAchievement(string achievementID)
        {
            // Progress of 100.0 marks the achievement as fully unlocked; the result callback is
            // empty, so a failure is not reported.
            Social.ReportProgress(achievementID, 100.0, (bool success) =>
            {

            });
        }

        public void ReportScore(string leaderboardID, int score)
        {
            // Social.ReportScore takes the score first and the leaderboard id second; its result
            // is ignored.
            Social.ReportScore(score, leaderboardID, (bool success) =>
            {

            });
        }

        public void GetScore(string leaderboardID)
        {
            // Loads one player-centered row, so PlayerScore is the signed-in player's all-time
            // public score. Its formatted string goes to the delegate, or "0" when the player has
            // no score or the load fails.
            PlayGamesPlatform.Instance.LoadScores(
                leaderboardID,
                LeaderboardStart.PlayerCentered,
                1,
                LeaderboardCollection.Public,
                LeaderboardTimeSpan.AllTime,
                (data) =>
                {
                    gameServicesDelegate.OnScoreLoaded(data.PlayerScore != null ? data.PlayerScore.formattedValue : "0");
                });
        }

        public bool IsAuthenticated()
        {
            return PlayGamesPlatform.Instance.IsAuthenticated();
        }
    }
}

/*
 * Init takes the GameServicesDelegate, followed by the sign-in, leaderboard and achievement calls.
 * GetScore returns nothing, and the delegate's only score callback, OnScoreLoaded, takes a string.
 */
namespace Valratra.ThirdParties.GameServices
{
    /// <summary>
    /// The platform game services behind the GameServices facade.
    /// </summary>
    public interface GameServicesObject
    {
        void Init(GameServicesDelegate delegateObject);

        void Authenticate();

        void SignOut();

        void ShowAchievementsUI();

        void ShowAllLeaderboardsUI();

        void ShowLeaderboardUI(string leaderboardID);

        void UnlockAchievement(string achievementID);

        void ReportScore(string leaderboardID, int score);

        void GetScore(string leaderboardID);

        bool IsAuthenticated();
    }
}

/*
 * Static facade that holds one GameServices instance wrapping a platform GameServicesObject from
 * GameServicesFactory. InitGameServices must run first; until then each static call returns at
 * once, IsAuthenticated returns false and Instance is null. Each static method forwards to a
 * private instance method, which calls the same operation on the platform object. Results such as
 * sign-in success or a loaded score come back through the delegate passed at init, not as return
 * values.
 */
using UnityEngine;
using Valratra.ThirdParties.GameServices;

namespace Valratra.ThirdParties.GameServices
{
    public class GameServices
    {
        /// <summary>
        /// Set only by the first InitGameServices call and never replaced.
        /// </summary>
        private static GameServices instance;

        private GameServicesObject gameServices;

        public GameServices()
        {

        }

        public static void InitGameServices(GameServicesDelegate delegateObject)
        {
            // Only the first call creates the instance and registers its delegate; later calls are
            // ignored, even if they pass a different delegate.
            if (instance == null)
            {
                instance = new GameServices();
                instance.Init(delegateObject);
            }
        }

        public static void Authenticate()
        {
            if (instance == null)
            {
                return;
            }

            instance.AuthenticateGameServices();
        }

        public static void SignOut()
        {
            if (instance == null)
            {
                return;
            }

            instance.SignOutGameServices();
        }

        public static void ShowAchievementsUI()
        {
            if (instance == null)
            {
                return;
            }

            instance.ShowAchievementsUIGameServices();
        }

        public static void ShowAllLeaderboardsUI()
        {
            if (instance == null)
            {
                return;
            }

            instance.ShowAllLeaderboardsUIGameServices();
        }

        public static void ShowLeaderboardUI(string leaderboardID)
        {
            if (instance == null)
            {
                return;
            }

            instance.ShowLeaderboardUIGameServices(leaderboardID);
        }

        public static void UnlockAchievement(string achievementID)
        {
            if (instance == null)
            {
                return;
            }

            instance.UnlockAchievementGameServices(achievementID);
        }

        public static void ReportScore(string leaderboardID, int score)
        {
            if (instance == null)
            {
                return;
            }

            instance.ReportScoreGameServices(leaderboardID, score);
        }

        /// <summary>
        /// Returns nothing; on Android the score reaches the delegate through OnScoreLoaded.
        /// </summary>
        public static void GetScore(string leaderboardID)
        {
            if (instance == null)
            {
                return;
            }

            instance.GetScoreGameServices(leaderboardID);
        }

        public static bool IsAuthenticated()
        {
            if (instance == null)
            {
                return false;
            }

            return instance.IsAuthenticatedGameServices();
        }


        /// <summary>
        /// Null until InitGameServices has run.
        /// </summary>
        public static GameServices Instance
        {
            get
            {
                return instance;
            }
        }

        void Init(GameServicesDelegate delegateObject)
        {
            // The guard prevents a second platform object, and the delegate is passed on to the
            // platform object rather than kept here.
            if (gameServices == null)
            {
                gameServices = GameServicesFactory.InitGameServicesObject();
                gameServices.Init(delegateObject);
            }
        }

        void AuthenticateGameServices()
        {
            gameServices.Authenticate();
        }

        void SignOutGameServices()
        {
            gameServices.SignOut();
        }

        void ShowAchievementsUIGameServices()
        {
            gameServices.ShowAchievementsUI();
        }

        void ShowAllLeaderboardsUIGameServices()
        {
            gameServices.ShowAllLeaderboardsUI();
        }

        void ShowLeaderboardUIGameServices(string leaderboardID)
        {
            gameServices.ShowLeaderboardUI(leaderboardID);
        }

        void UnlockAchievementGameServices(string achievementID)
        {
            gameServices.UnlockAchievement(achievementID);
        }

        void ReportScoreGameServices(string leaderboardID, int score)
        {
            gameServices.ReportScore(leaderboardID,score);
        }

        void GetScoreGameServices(string leaderboardID)
        {
            gameServices.GetScore(leaderboardID);
        }

        /// <summary>
        /// Only reached after IsAuthenticated's null check, by which point gameServices has been
        /// set.
        /// </summary>
        bool IsAuthenticatedGameServices()
        {
            return gameServices.IsAuthenticated();
        }
    }
}

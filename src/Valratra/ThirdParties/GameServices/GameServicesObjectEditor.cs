/*
 * Game-services object that reports success without contacting any service. Authenticate
 * immediately calls OnGameServicesAuthenticated(true) on the delegate saved by Init, and
 * IsAuthenticated always returns true. The sign-out, UI, achievement and score methods do nothing.
 */
namespace Valratra.ThirdParties.GameServices
{
    public class GameServicesObjectEditor : GameServicesObject
    {
        /// <summary>
        /// Assigned only by Init; Authenticate dereferences it, so calling Authenticate before Init
        /// throws NullReferenceException.
        /// </summary>
        GameServicesDelegate _delegate;

        public void Init (GameServicesDelegate delegateObject)
        {
            _delegate = delegateObject;
        }

        public void Authenticate ()
        {
            _delegate.OnGameServicesAuthenticated(true);
        }

        public void SignOut ()
        {

        }

        public void ShowAchievementsUI ()
        {

        }

        public void ShowAllLeaderboardsUI ()
        {

        }

        public void ShowLeaderboardUI (string leaderboardID)
        {
           
        }

        public void UnlockAchievement(string achievementID)
        {
            
        }
        public void ReportScore(string leaderboardID, int score)
        {
            
        }

        public void GetScore(string leaderboardID)
        {
            
        }

        public bool IsAuthenticated()
        {
            return true;
        } 
    }
}

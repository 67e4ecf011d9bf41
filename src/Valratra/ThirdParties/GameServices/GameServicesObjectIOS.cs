/*
 * iOS implementation of GameServicesObject whose methods have empty bodies. The delegate from Init
 * is not stored and no callback fires, and IsAuthenticated returns false, so GameServices reports
 * the player as signed out.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Valratra.ThirdParties.GameServices
{
    public class GameServicesObjectIOS : GameServicesObject
    {
        public void Init(GameServicesDelegate delegateObject)
        {
            
        }

        public void Authenticate()
        {
            
        }

        public void SignOut()
        {
            
        }

        public void ShowAchievementsUI()
        {
           
        }

        public void ShowAllLeaderboardsUI()
        {
           
        }

        public void ShowLeaderboardUI(string leaderboardID)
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
            return false;
        }
    }
}

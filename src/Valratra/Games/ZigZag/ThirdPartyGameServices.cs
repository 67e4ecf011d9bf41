/*
 * Connects to game services for one leaderboard and five achievements, authenticating on Init and,
 * on success, loading the remote score and reporting the saved highest score. The authentication
 * and score-load callbacks set IsInitializated and ask ThirdPartyManager to check initialization,
 * and loaded scores go out through ThirdPartyManager.OnHighScoreLoadedCallback.
 */
using UnityEngine;

using Valratra.DesignPatterns;
using Valratra.ThirdParties.GameServices;

namespace Valratra.Games.ZigZag {
	public class ThirdPartyGameServices : SingletonMonobehaviour<ThirdPartyGameServices>, GameServicesDelegate {

		private string 		_leaderboardHash  	= "YOUR_LEADERBOARD_ID";
		private string[] 	_achievementsHashes = {"YOUR_ACHIEVEMENT_ID_1",
													"YOUR_ACHIEVEMENT_ID_2",
													"YOUR_ACHIEVEMENT_ID_3",
													"YOUR_ACHIEVEMENT_ID_4",
													"YOUR_ACHIEVEMENT_ID_ALL"};
		
		private bool 		_isInitializated  	= false;
		
		public bool IsInitializated {get{return _isInitializated;}}

        public void Init() {
            GameServices.InitGameServices(this);
            
            GameServices.SignOut();
	        GameServices.Authenticate();
        }
		
		/// <summary>
		/// When the player is not signed in, this starts authentication instead of showing the
		/// board, so the caller must request the UI again.
		/// </summary>
		public void ShowLeaderboardUI() {
			if(GameServices.IsAuthenticated())
				GameServices.ShowLeaderboardUI(_leaderboardHash);
			else
				GameServices.Authenticate();
		}

        public void ShowAchievementsUI() {
            if(GameServices.IsAuthenticated())
                GameServices.ShowAchievementsUI();
            else
                GameServices.Authenticate();
        }

		/// <summary>
		/// Index 0 to 4 selects an ID, and index 4 is the same one that
		/// UnlockAllCharactersAchievement uses; any other value throws.
		/// </summary>
		public void UnlockScoreAchievemnt(int index) {
			GameServices.UnlockAchievement(_achievementsHashes[index]);
		}
		
		public void UnlockAllCharactersAchievement() {
			GameServices.UnlockAchievement(_achievementsHashes[4]);
		}
		
		private void GetScore() {
			GameServices.GetScore(_leaderboardHash);
		}

		public void PushScoreToLeaderboard() {
			GameServices.ReportScore(_leaderboardHash, SaveDataManager.Instance.HighestScore);
		}

        #region GameServicesDelegate Implementation

        public void OnGameServicesAuthenticated(bool success) {
	        if(success) {
		        GetScore();
		        PushScoreToLeaderboard();
	        }

	        // Game services are marked ready whether or not sign-in succeeded.
	        _isInitializated = true;
	        ThirdPartyManager.Instance.CheckInitialization();
        }

        public void OnScoreLoaded(string score) {
	        // int.Parse throws on a non-numeric score, and the lines after it are then skipped.
	        ThirdPartyManager.OnHighScoreLoadedCallback(int.Parse(score));
	        _isInitializated = true;
	        ThirdPartyManager.Instance.CheckInitialization();
        }

        #endregion

	}
}

/*
 * Coordinates the ads, game services and in-app purchase components on the same GameObject,
 * starting them once, on the first RemoteSettings completion, and firing OnThirdPartiesLoaded once
 * ads report ready. Game lifecycle events hide and refetch ads when play starts, show a banner
 * when it ends and show an interstitial every third reset. High score changes are pushed to the
 * leaderboard, and Escape opens a quit confirmation dialog.
 */
using System;
using UnityEngine;

using Valratra.DesignPatterns;
using Valratra.ThirdParties.UI;

namespace Valratra.Games.ZigZag {

	[RequireComponent(typeof(ThirdPartyInApps))]
	[RequireComponent(typeof(ThirdPartyAds))]
	[RequireComponent(typeof(ThirdPartyGameServices))]
	public class ThirdPartyManager : SingletonMonobehaviour<ThirdPartyManager> {

		public delegate void OnHighScoreLoaded (int score);
		public delegate void OnRewardedFinised (bool isSuccess);
		
		private ThirdPartyAds			_ads;
		private ThirdPartyGameServices 	_gameServices;
		private ThirdPartyInApps		_inApps;

		private int 	_gamesPlayed 		= 0;
		private int		_gamesPerIntersitial = 3;

		private int 	_gemsPerAd		= 50;
		
		private bool 	_inGameplay		= false;

		private bool 	_thirdPartiesLoaded = false;
		
		private bool 	_remoteSettingsLoaded	= false;

        public static OnRewardedFinised OnRewardedFinishedCallback 	= (a) => {};
        public static OnHighScoreLoaded OnHighScoreLoadedCallback 	= (a) => {};

        public static Action OnThirdPartiesLoaded = () => {};
		
		public ThirdPartyAds Ads {get{return _ads;}}
		public ThirdPartyGameServices GameServices {get{return _gameServices;}}
		public ThirdPartyInApps InApps {get{return _inApps;}}

		public int GemsPerAd {get{return _gemsPerAd;}}
		
		public bool InGameplay {get{return _inGameplay;}}

		public bool ThirdPartiesLoaded {get{return _thirdPartiesLoaded;}}

        protected override void Awake() {
            base.Awake();
            
            _ads 			= GetComponent<ThirdPartyAds>();
			_inApps			= GetComponent<ThirdPartyInApps>();
            _gameServices 	= GetComponent<ThirdPartyGameServices>();

			// Completed can fire more than once, so the flag keeps the three Init calls to the
			// first completion, after which ThirdPartyAds can read its ad unit IDs.
			RemoteSettings.Completed += (wasUpdatedFromServer, settingsChanged, serverResponse) => {
				if (!_remoteSettingsLoaded) {
					_inApps.Init ();
					_ads.Init ();
					_gameServices.Init ();

					_remoteSettingsLoaded = true;
				}
			};
        }

		void Start() {
            GameManager.OnStartGame 	+= OnStartGame;
            GameManager.OnResetGame 	+= OnResetGame;
			GameManager.OnEndGame 		+= OnEndGame;
			
			ScoreManager.OnHighScoreChange += _gameServices.PushScoreToLeaderboard;
		}

		private void Update() {
			if(Input.GetKeyDown(KeyCode.Escape)) {   
				ShowExitDialog();
			}
		}

		/// <summary>
		/// Only ads readiness is checked here, and the flag stops later calls from firing the event
		/// again.
		/// </summary>
		public void CheckInitialization() {
			if(_ads.IsInitializated && !_thirdPartiesLoaded) {
				OnThirdPartiesLoaded();
                _thirdPartiesLoaded = true;
			}
		}

		private void OnStartGame () {
			_ads.HideBanner();
			
			_ads.FetchBannerAd();
			_ads.FetchRewardedVideoAd();
			_ads.FetchIntersitial();
			
			// OnAdsLoaded reads this flag to skip its startup interstitial during play.
			_inGameplay = true;
		}

		private void OnResetGame() {
			_gamesPlayed++;			
			
			// With three games per interstitial, the first and second resets only add to the
			// count, and the third shows an interstitial (skipped when no-ads is bought) and
			// restarts the count.
			if(_gamesPlayed >= _gamesPerIntersitial) {
                _ads.ShowIntersitial();
                _gamesPlayed = 0;
            }
        }

		private void OnEndGame() {
			_ads.ShowBanner();
			_inGameplay = false;
		}

		public void ShowExitDialog () {
			DialogManager.Instance.SetLabel("yes", "NO!", "close");
			DialogManager.Instance.ShowSelectDialog("Are you sure you want to exit the game?", OnExitDialog);
		}
		
		private void OnExitDialog(bool result) {
			if (result) {
				Application.Quit();
			}
		}
	}
}

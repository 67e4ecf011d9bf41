/*
 * Loads and shows interstitial, banner and rewarded ads through the Ads wrapper, cycling through
 * up to three ad unit IDs per type that are read from RemoteSettings. Init, which
 * ThirdPartyManager calls once remote settings complete, builds the ID lists and then starts one
 * fetch per type. Load, error and close callbacks move a per-type index through its list: an error
 * retries the next unit, and a close restarts from the first unit. Readiness is reported through
 * IsInitializated and ThirdPartyManager.CheckInitialization, queued onto the main-thread
 * dispatcher, and rewarded results go out through ThirdPartyManager.OnRewardedFinishedCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Valratra.DesignPatterns;
using Valratra.ThirdParties.Ads;
using GoogleMobileAdsMediationTestSuite.Api;

namespace Valratra.Games.ZigZag {
    public class ThirdPartyAds : SingletonMonobehaviour<ThirdPartyAds>, AdsDelegate {

        private string 	_admobAdsHash 		= "YOUR_ADMOB_APP_ID";
        private string 	_intersitialBaseHash	    = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        private string 	_bannerBaseHash     	    = "YOUR_BANNER_AD_UNIT_ID";
        private string 	_rewardedBaseHash 	    = "YOUR_REWARDED_AD_UNIT_ID";
        private string 	_interstitialKey 	= "interstitial-";
        private string 	_bannerKey 		    = "banner-";
        private string 	_rewardedKey 		= "rewarded-";
        
        /// <summary>
        /// GetRemoteHashes fills these in Init, and each list holds one to three IDs, so the Fetch
        /// methods can index them only after Init has run.
        /// </summary>
        private List<string> _interstitialHashes 	= null;
        private List<string> _bannerHashes 	= null;
        private List<string> _rewardedHashes 	    = null;
        
        /// <summary>
        /// This is the per-type position in the matching ID list; OnError advances it, and both
        /// OnClose and the Fetch wrap-around return it to zero.
        /// </summary>
        private int 	_interstitialIndex = 0;
        private int     _bannerIndex = 0;
        private int     _rewardedIndex = 0;
        private int     _maxFacadeAdsUnits  = 3;
        
        /// <summary>
        /// OnAdsLoaded sets this when it shows the first interstitial at startup, so that automatic
        /// show happens at most once for this instance.
        /// </summary>
        private bool _firstAd = false;

        private bool _isInitializated = false;

        public  bool IsInitializated {get{return _isInitializated;}}

        public void Init() {
            GetRemoteHashes();
            
            Ads.Init(_admobAdsHash, this);
            FetchIntersitial();
            FetchBannerAd();
            FetchRewardedVideoAd();
        }
        
        public void ShowIntersitial() {
            if(!SaveDataManager.Instance.NoAdsBought) 
                Ads.ShowInterstitialWithZone("");
        }

        /// <summary>
        /// An index past the end wraps to zero before fetching; with three IDs, index 3 fetches ID
        /// 0.
        /// </summary>
        public void FetchIntersitial() {
            if(_interstitialIndex >= _interstitialHashes.Count) 
                _interstitialIndex = 0;
            
            Ads.FetchInterstitialAd(_interstitialHashes[_interstitialIndex]);
        }

        public void FetchBannerAd() {
            if (_bannerIndex >= _bannerHashes.Count)
                _bannerIndex = 0;
            
            Ads.FetchBannerAd(_bannerHashes[_bannerIndex]);
        }

        public void FetchRewardedVideoAd() {
            if(_rewardedIndex >= _rewardedHashes.Count)
                _rewardedIndex = 0;
            
            Ads.FetchRewardedVideoAd(_rewardedHashes[_rewardedIndex]);
        }

        public bool ShouldShowRewardButton() {
            return Random.Range(0f,1f) > 0.5f;
        }

        public void ShowRewarded() {
            Ads.ShowVideoRewardedWithZone("");
        }
        
        public void ShowBanner() {
            if(!SaveDataManager.Instance.NoAdsBought) 
                Ads.ShowBannerWithZone("");
        }

        public void HideBanner() {
            Ads.HideBanner();
        }
        
        #region AdsDelegate Implementation

	    /// <summary>
	    /// Outside gameplay, with no-ads not bought and before any automatic show, a loaded
	    /// interstitial is shown at once and other ad types are ignored. Every other load marks ads
	    /// ready and, until the manager reports third parties loaded, asks it to check
	    /// initialization on the main thread.
	    /// </summary>
	    public void OnAdsLoaded(Ads.AdTypes adType) {
		    if (!ThirdPartyManager.Instance.InGameplay && !_firstAd && !SaveDataManager.Instance.NoAdsBought) {
			    if(adType == Ads.AdTypes.INTERSTITIAL) {
				    _firstAd = true;
				    Ads.ShowInterstitialWithZone("");
			    }
		    } else {
			    _isInitializated = true;
			    
			    if (!ThirdPartyManager.Instance.ThirdPartiesLoaded) {
				    UnityMainThreadDispatcher.Instance().Enqueue(() => {
					    ThirdPartyManager.Instance.CheckInitialization();
				    });
			    }
		    }
	    }
	    
        public void OnError(string description, Ads.AdTypes adType, string zoneId)	{
	        // A failed rewarded ad reports false to the reward callback before the retry below.
	        if (adType == Ads.AdTypes.VIDEOREWARDED) {
		        UnityMainThreadDispatcher.Instance().Enqueue(() => {
			        ThirdPartyManager.OnRewardedFinishedCallback(false);
		        });
	        } 
	        
			if (adType == Ads.AdTypes.INTERSTITIAL) {
				// The pre-increment moves to the next ID; with three interstitial IDs, errors at 0
				// and 1 fetch IDs 1 and 2, while an error at 2 gives 3, which stops retrying,
				// resets to 0 and still marks ads ready.
				if (++_interstitialIndex < _interstitialHashes.Count) {
					FetchIntersitial();
				} else {
					_isInitializated = true;
					_interstitialIndex = 0;
				}
			} else if (adType == Ads.AdTypes.BANNER) {
				if (++_bannerIndex < _bannerHashes.Count) {
					FetchBannerAd();
				} else {
					_bannerIndex = 0;
				}
			} else if (adType == Ads.AdTypes.VIDEOREWARDED) {
				if (++_rewardedIndex < _rewardedHashes.Count) {
					FetchRewardedVideoAd();
				} else {
					_rewardedIndex = 0;
				}
			}

	        if (!ThirdPartyManager.Instance.ThirdPartiesLoaded) {
		        UnityMainThreadDispatcher.Instance().Enqueue(() => {
			        ThirdPartyManager.Instance.CheckInitialization();
		        });
	        }
        }

        public void OnClick(Ads.AdTypes adType, string provider, string zoneId) { }

        public void OnClose(Ads.AdTypes adType, string provider, string zoneId) {
            // All three indices restart at the first ID, and then only the closed type is
            // refetched.
            _interstitialIndex = 0;
            _bannerIndex = 0;
            _rewardedIndex = 0;
            
            if(adType == Ads.AdTypes.INTERSTITIAL) {
                FetchIntersitial();
            } else if(adType == Ads.AdTypes.BANNER) {
                FetchBannerAd();
            } else if(adType == Ads.AdTypes.VIDEOREWARDED) {
                FetchRewardedVideoAd();
            }
            
            _isInitializated = true;

	        if (!ThirdPartyManager.Instance.ThirdPartiesLoaded) {
		        UnityMainThreadDispatcher.Instance().Enqueue(() => {
			        ThirdPartyManager.Instance.CheckInitialization();
		        });
	        }
        }

        public void OnShow(Ads.AdTypes adType, string provider, string zoneId) { }

        public void OnReward(Ads.AdTypes adType, string provider, string zoneId) {
	        if (adType == Ads.AdTypes.VIDEOREWARDED) {
		        UnityMainThreadDispatcher.Instance().Enqueue(() => {
	        		ThirdPartyManager.OnRewardedFinishedCallback(true);
		        });
	        }
        }

        #endregion

        #region Private
        
        private void GetRemoteHashes() {		    
            _interstitialHashes 	= GetAllHashesForKey(_interstitialKey, _intersitialBaseHash);
            _bannerHashes 	= GetAllHashesForKey(_bannerKey, _bannerBaseHash);
            _rewardedHashes 	= GetAllHashesForKey(_rewardedKey, _rewardedBaseHash);
        }

        /// <summary>
        /// Reads key0, key1 and so on, up to _maxFacadeAdsUnits entries, and stops at the first
        /// empty value; the default ID is used only when key0 is empty, so the list is never empty.
        /// For example, interstitial-0 = A, interstitial-1 = B and an empty interstitial-2 give [A,
        /// B].
        /// </summary>
        private List<string> GetAllHashesForKey(string key, string defaultHash) {
		    var hashes = new List<string>();
 
            for(int i = 0; i < _maxFacadeAdsUnits; i++) {
                var hash = RemoteSettings.GetString(key+i);
                
                if(hash.Equals(string.Empty)) {
                    if(i == 0) hashes.Add(defaultHash);
                    break;
                }
                
                hashes.Add(hash);
            }
 
            return hashes;
        }

        /// <summary>
        /// The compiler removes calls to this method unless the TEST symbol is defined.
        /// </summary>
        [System.Diagnostics.Conditional("TEST")]
        public void ShowMediationTestSuite() {
            MediationTestSuite.Show(_admobAdsHash);
        }

        #endregion

    }
}

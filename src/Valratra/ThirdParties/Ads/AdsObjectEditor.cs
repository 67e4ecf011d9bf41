/*
 * Ads object that makes no network requests and answers some calls at once through the delegate
 * stored by InitWithAppId. Fetching an interstitial reports it loaded, fetching a rewarded video
 * reports a reward, and showing an interstitial reports it closed. Every readiness check returns
 * false, and the remaining calls do nothing.
 */
using UnityEngine;
using Valratra.ThirdParties.Ads;

namespace Valratra.ThirdParties.Ads
{
    public class AdsObjectEditor : AdsObject
    {
        /// <summary>
        /// Set only by InitWithAppId; the three callback-raising methods dereference it, so calling
        /// them before InitWithAppId throws NullReferenceException.
        /// </summary>
        AdsDelegate _adsDelegate;

        public AdsObjectEditor()
        {
        }

        public void InitWithAppId (string appId, AdsDelegate delegateObject)
        {
            _adsDelegate = delegateObject;
           
        }

        public void ShowBannerWithZoneId(string zoneId)
        {
            
        }

        public void ShowInterstitialWithZoneId(string zoneId)
        {
            _adsDelegate.OnClose(Ads.AdTypes.INTERSTITIAL,"","");
        }

        public void ShowVideoInterstitialWithZoneId(string zoneId)
        {
            
        }

        public void ShowVideoRewardedWithZoneId(string zoneId)
        {
           
        }

        public void FetchBannerAd (string adUnit)
        {
           
        }

        public void FetchInterstitialAd(string adUnit)
        {
            // The loaded callback fires, yet IsInterstitialReady still returns false afterwards.
            _adsDelegate.OnAdsLoaded(Ads.AdTypes.INTERSTITIAL);
        }

        public void FetchVideoAd(string adUnit)
        {
            
        }

        public void FetchRewardedVideoAd(string adUnit)
        {
            // The reward is granted straight from the fetch, with no load or show step in between.
            _adsDelegate.OnReward(Ads.AdTypes.VIDEOREWARDED,"","");
        }

        public bool IsBannerReady()
        {
            return false;
        }

        public bool IsInterstitialReady()
        {
            return false;
        }

        public bool IsVideoReady()
        {
            return false;
        }

        public bool IsRewardedVideoReady()
        {
            return false;
        }

        public void SetLogging (bool status)
        {
            
        }

        public void InitTest(string appId)
        {
            
        }     
        
        public void Hide ()
        {
            
        }
    }
}

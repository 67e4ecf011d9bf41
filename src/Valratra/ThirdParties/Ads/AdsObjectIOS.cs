/*
 * iOS implementation of AdsObject whose methods have empty bodies. Init, Fetch, Show, logging and
 * Hide calls do nothing, the delegate is not stored, and no callback is ever raised.
 */
using UnityEngine;

namespace Valratra.ThirdParties.Ads
{
    public class AdsObjectIOS : AdsObject
    {
        public void InitWithAppId(string appId, AdsDelegate delegateObject)
        {

        }

        public void ShowBannerWithZoneId(string zoneId)
        {

        }

        public void ShowInterstitialWithZoneId(string zoneId)
        {

        }

        public void ShowVideoInterstitialWithZoneId(string zoneId)
        {

        }

        public void ShowVideoRewardedWithZoneId(string zoneId)
        {

        }

        public void FetchBannerAd(string adUnit)
        {

        }

        public void FetchInterstitialAd(string adUnit)
        {

        }

        public void FetchVideoAd(string adUnit)
        {

        }

        public void FetchRewardedVideoAd(string adUnit)
        {

        }

        /// <summary>
        /// This check and the three readiness checks below all return false, so a readiness check
        /// made before showing an ad always fails on this platform.
        /// </summary>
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

        public void SetLogging(bool status)
        {

        }

        public void InitTest(string appId)
        {

        }

        public void Hide()
        {

        }
    }
}

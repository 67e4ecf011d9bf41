/*
 * Android implementation of AdsObject built on the Google Mobile Ads plugin. The Fetch methods
 * create ad objects and wire their events to the AdsDelegate stored at init; they also load those
 * ads, except the banner, which loads in ShowBannerWithZoneId. Interstitial and video interstitial
 * share one InterstitialAd field, so fetching either one replaces the other, and both readiness
 * checks read that field. Rewarded video uses the plugin's shared RewardBasedVideoAd instance
 * through private handler methods. InitWithAppId must run before any fetch because every handler
 * calls the stored delegate, and each Show must follow its Fetch because the ad fields start null.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Valratra.ThirdParties.Ads
{
    public class AdsObjectAndroid : AdsObject
    {
        private BannerView bannerView;
        private InterstitialAd interstitial;
        private RewardBasedVideoAd rewardBasedVideo;

        /// <summary>
        /// Receives events from all three ad kinds; it is set by InitWithAppId and used without a
        /// null check in every handler.
        /// </summary>
        private AdsDelegate adsDelegate;

        public void InitWithAppId(string appId, AdsDelegate delegateObject)
        {
            adsDelegate = delegateObject;
            MobileAds.Initialize(appId);
        }

        public void ShowBannerWithZoneId(string zoneId)
        {
            // The banner exists only after FetchBannerAd, so that must run first; the ad request
            // is sent here, not at fetch, and the zone id is unused.
            bannerView.LoadAd(this.CreateAdRequest());
        }

        public void ShowInterstitialWithZoneId(string zoneId)
        {
            // Shows whichever ad FetchInterstitialAd or FetchVideoAd stored last, since both write
            // this field; the zone id is unused.
            interstitial.Show();
        }

        public void ShowVideoInterstitialWithZoneId(string zoneId)
        {
            interstitial.Show();
        }

        public void ShowVideoRewardedWithZoneId(string zoneId)
        {
            rewardBasedVideo.Show();
        }

        public void FetchBannerAd(string bannerAdUnit)
        {

            // The previous banner is destroyed before the field and its handlers are replaced by
            // the new one.
            if (bannerView != null)
            {
                bannerView.Destroy();
            }


            bannerView = new BannerView(bannerAdUnit, AdSize.SmartBanner, AdPosition.Bottom);


            bannerView.OnAdLoaded += (object sender, EventArgs args) =>
            {
                adsDelegate.OnAdsLoaded(Ads.AdTypes.BANNER);
            };

            bannerView.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                adsDelegate.OnError(args.Message, Ads.AdTypes.BANNER, "");
            };

            // For banners, opening is reported as a click rather than a show, and an empty zone id
            // is passed.
            bannerView.OnAdOpening += (object sender, EventArgs args) =>
            {
                adsDelegate.OnClick(Ads.AdTypes.BANNER, "Admob", "");
            };

            bannerView.OnAdClosed += (object sender, EventArgs args) =>
            {
                adsDelegate.OnClose(Ads.AdTypes.BANNER, "Admob", "");
            };


        }

        public void FetchInterstitialAd(string intersitialAdUnit)
        {
            // Any earlier interstitial or video interstitial is destroyed here, because both kinds
            // use this field.
            if (interstitial != null)
            {
                interstitial.Destroy();
            }

            interstitial = new InterstitialAd(intersitialAdUnit);


            interstitial.OnAdLoaded += (object sender, EventArgs args) =>
            {
                adsDelegate.OnAdsLoaded(Ads.AdTypes.INTERSTITIAL);
            };

            interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                adsDelegate.OnError(args.Message,Ads.AdTypes.INTERSTITIAL,"");
            };

            interstitial.OnAdOpening += (object sender, EventArgs args) =>
            {
                adsDelegate.OnShow(Ads.AdTypes.INTERSTITIAL, "Admob", "");
            };

            interstitial.OnAdClosed += (object sender, EventArgs args) =>
            {
                adsDelegate.OnClose(Ads.AdTypes.INTERSTITIAL, "Admob", "");
            };

            interstitial.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
                adsDelegate.OnClick(Ads.AdTypes.INTERSTITIAL, "Admob", "");
            };


            // Loading starts only after every handler is attached, so an early load or failure
            // still reaches the delegate.
            interstitial.LoadAd(this.CreateAdRequest());
        }

        public void FetchVideoAd(string intersitialAdUnit)
        {
            if (interstitial != null)
            {
                interstitial.Destroy();
            }

            interstitial = new InterstitialAd(intersitialAdUnit);

            // Called when an ad request has successfully loaded.
            interstitial.OnAdLoaded += (object sender, EventArgs args) =>
            {
                adsDelegate.OnAdsLoaded(Ads.AdTypes.VIDEOINTERSTITIAL);
            };

            interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                adsDelegate.OnError(args.Message,Ads.AdTypes.VIDEOINTERSTITIAL,"");
            };

            // Opening, closing and leaving report the INTERSTITIAL type, while the two load events
            // above report VIDEOINTERSTITIAL.
            interstitial.OnAdOpening += (object sender, EventArgs args) =>
            {
                adsDelegate.OnShow(Ads.AdTypes.INTERSTITIAL, "Admob", "");
            };

            interstitial.OnAdClosed += (object sender, EventArgs args) =>
            {
                adsDelegate.OnClose(Ads.AdTypes.INTERSTITIAL, "Admob", "");
            };

            interstitial.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
                adsDelegate.OnClick(Ads.AdTypes.INTERSTITIAL, "Admob", "");
            };

            // Load the interstitial with the request.
            interstitial.LoadAd(this.CreateAdRequest());
        }

        public void FetchRewardedVideoAd(string rewardedAdUnit)
        {

            // RewardBasedVideoAd.Instance is one shared object, so handlers attached by earlier
            // fetches are still on it.
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            // Removing the handlers first keeps each one attached only once across repeated
            // fetches. Removing a handler that was never attached has no effect on a C# event, so
            // the first fetch is unaffected.
            rewardBasedVideo.OnAdLoaded -= this.OnRewardedAdLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= this.OnRewardedAdFailedToLoad;
            rewardBasedVideo.OnAdOpening -= this.OnRewardedAdOpening;
            rewardBasedVideo.OnAdClosed -= this.OnRewardedAdClosed;
            rewardBasedVideo.OnAdRewarded -= this.OnRewardedAdRewarded;
            rewardBasedVideo.OnAdLeavingApplication -= this.OnRewardedAdLeavingApplication;

            rewardBasedVideo.OnAdLoaded += this.OnRewardedAdLoaded;
            rewardBasedVideo.OnAdFailedToLoad += this.OnRewardedAdFailedToLoad;
            rewardBasedVideo.OnAdOpening += this.OnRewardedAdOpening;
            rewardBasedVideo.OnAdClosed += this.OnRewardedAdClosed;
            rewardBasedVideo.OnAdRewarded += this.OnRewardedAdRewarded;
            rewardBasedVideo.OnAdLeavingApplication += this.OnRewardedAdLeavingApplication;

            // Load the rewarded video ad with the request.
            rewardBasedVideo.LoadAd(this.CreateAdRequest(),
                                    rewardedAdUnit);
        }




        public bool IsBannerReady()
        {
            // Returns true whether or not a banner was fetched or loaded.
            return true;
        }

        public bool IsInterstitialReady()
        {
            // Throws a NullReferenceException if neither FetchInterstitialAd nor FetchVideoAd has
            // run; otherwise it returns true for a loaded ad of either kind.
            return interstitial.IsLoaded();
        }

        public bool IsVideoReady()
        {
            return interstitial.IsLoaded();
        }

        public bool IsRewardedVideoReady()
        {
            // FetchRewardedVideoAd must run first to set rewardBasedVideo.
            return rewardBasedVideo.IsLoaded();
        }

        public void SetLogging(bool status)
        {

        }

        public void InitTest(string appId)
        {

        }

        public void Hide()
        {
            // Does nothing until FetchBannerAd has created a banner; interstitials and videos are
            // not affected.
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }

        // Returns an ad request.
        private AdRequest CreateAdRequest()
        {
            return new AdRequest.Builder().Build();
        }

        private void OnRewardedAdLoaded(object sender, EventArgs args)
        {
            this.adsDelegate.OnAdsLoaded(Ads.AdTypes.VIDEOREWARDED);
        }

        private void OnRewardedAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            this.adsDelegate.OnError(args.Message,Ads.AdTypes.VIDEOREWARDED,"");
        }

        private void OnRewardedAdOpening(object sender, EventArgs args)
        {
            this.adsDelegate.OnShow(Ads.AdTypes.VIDEOREWARDED,"Admob","");
        }

        private void OnRewardedAdClosed(object sender, EventArgs args)
        {
            this.adsDelegate.OnClose(Ads.AdTypes.VIDEOREWARDED,"Admob","");
        }

        private void OnRewardedAdRewarded(object sender, Reward args)
        {
            // The Reward's type and amount are dropped, so the delegate learns only that a reward
            // was earned.
            this.adsDelegate.OnReward(Ads.AdTypes.VIDEOREWARDED,"Admob","");
        }

        private void OnRewardedAdLeavingApplication(object sender, EventArgs args)
        {
            this.adsDelegate.OnClick(Ads.AdTypes.VIDEOREWARDED,"Admob","");
        }
    }
}

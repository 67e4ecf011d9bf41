/*
 * Sends the game's ad requests through one shared Ads instance to an AdsObject provider, which
 * AdsFactory creates on the first Init. Each static method checks that the shared instance exists
 * and then calls a private method, which calls the matching provider method. Show, fetch, logging
 * and readiness calls are skipped, or return false, while no instance exists, so Init is expected
 * first. InitTest and HideBanner may create the instance earlier, but their provider calls take
 * effect only after Init has built the provider.
 */
using UnityEngine;

namespace Valratra.ThirdParties.Ads
{
    /// <summary>
    /// This Objects is Singleton
    /// </summary>
    public class Ads
    {
        /// <summary>
        /// Shared instance. It stays null until Init, InitTest or HideBanner creates it, and
        /// nothing here sets it back to null.
        /// </summary>
        private static Ads instance = null;
        /// <summary>
        /// Provider built by InitWithAppId. It stays null until then.
        /// </summary>
        AdsObject ads;

        public Ads()
        {
        }

        public static void Init(string appId, AdsDelegate delegateObject)
        {
            // An instance made earlier by InitTest or HideBanner is used. Only the first call
            // creates the provider; later calls with another appId or delegate are ignored, so the
            // provider keeps its first settings.
            if (instance == null)
                instance = new Ads();
            instance.InitWithAppId(appId, delegateObject);
        }

        /// <summary>
        /// The extra string goes to the provider unchanged as the zone id. Nothing happens while no
        /// instance exists.
        /// </summary>
        public static void ShowBannerWithZone(string extra)
        {
            if (instance == null)
                return;
            instance.ShowBanner(extra);
        }

        public static void ShowInterstitialWithZone(string extra)
        {
            if (instance == null)
                return;
            instance.ShowInterstitial(extra);
        }

        public static void ShowVideoInterstitialWithZone(string extra)
        {
            if (instance == null)
                return;
            instance.ShowVideo(extra);
        }

        public static void ShowVideoRewardedWithZone(string extra)
        {
            if (instance == null)
                return;
            instance.ShowVideoRewarded(extra);
        }

        /// <summary>
        /// adUnit goes unchanged to the provider's banner fetch. The call is skipped while no
        /// instance exists.
        /// </summary>
        public static void FetchBannerAd(string adUnit)
        {
            if (instance == null)
                return;
            instance.FetchBannerAdMediation(adUnit);
        }

        public static void FetchInterstitialAd(string adUnit)
        {
            if (instance == null)
                return;
            instance.FetchInterstitialAdMediation(adUnit);
        }

        public static void FetchVideoAd(string adUnit)
        {
            if (instance == null)
                return;
            instance.FetchVideoAdMediation(adUnit);
        }

        public static void FetchRewardedVideoAd(string adUnit)
        {
            if (instance == null)
                return;
            instance.FetchRewardedVideoAdMediation(adUnit);
        }


        /// <summary>
        /// Returns false before any instance exists; otherwise returns what the provider reports
        /// for banners.
        /// </summary>
        public static bool isBannerReady()
        {
            if (instance == null)
                return false;
            
            return instance.isBannerReadyMediation();
        }
        public static bool isInterstitialReady()
        {
            if (instance == null)
                return false;

            return instance.isInterstitialReadyMediation();
        }
        public static bool isVideoReady()
        {
            if (instance == null)
                return false;

            return instance.isVideoReadyMediation();
        }
        public static bool isRewardedVideoReady()
        {
            if (instance == null)
                return false;

            return  instance.isRewardedVideoReadyMediation();
        }

        /// <summary>
        /// Passes the flag to the provider. The call is skipped while no instance exists.
        /// </summary>
        public static void SetLogging(bool status)
        {
            if (instance == null)
                return;
            instance.SetLoggingStatus(status);
        }


        /// <summary>
        /// Creates the instance if needed, but Test passes appId on only if Init has already built
        /// the provider, so calling InitTest first leaves the provider untouched.
        /// </summary>
        public static void InitTest(string appId)
        {
            if (instance == null)
                instance = new Ads();

            instance.Test(appId);
        }

        /// <summary>
        /// Null until Init, InitTest or HideBanner has run.
        /// </summary>
        public static Ads Instance => instance;


        public enum AdTypes
        {
            BANNER,
            INTERSTITIAL,
            VIDEOINTERSTITIAL,
            VIDEOREWARDED
        };

        /// <summary>
        /// Clears the stored banner size even when no provider exists yet; the hide request itself
        /// reaches the provider only after Init.
        /// </summary>
        public static void HideBanner()
        {
            if (instance == null)
                instance = new Ads();
            bannerSize = Vector2.zero;
            instance.Hide();
        }



        // Private

        public static Vector2 bannerSize = Vector2.zero;

        /// <summary>
        /// Creation by the factory and the provider's own initialisation happen together inside the
        /// null check, so this class never leaves a created provider uninitialised.
        /// </summary>
        void InitWithAppId(string appId, AdsDelegate delegateObject)
        {
            if (ads == null)
            {
                ads = AdsFactory.InitAdsObject();

                ads.InitWithAppId(appId, delegateObject);
            }
        }


        /// <summary>
        /// The private show, fetch, readiness and logging wrappers call ads directly. They depend
        /// on the public methods having checked the instance and on Init having set ads.
        /// </summary>
        private void ShowBanner(string extra)
        {
            ads.ShowBannerWithZoneId(extra);
        }

        private void ShowInterstitial(string extra)
        {
            ads.ShowInterstitialWithZoneId(extra);
        }
        private void ShowVideo(string extra)
        {
            ads.ShowVideoInterstitialWithZoneId(extra);
        }
        private void ShowVideoRewarded(string extra)
        {
            ads.ShowVideoRewardedWithZoneId(extra);
        }
        /// <summary>
        /// Unlike the other wrappers, Hide checks ads itself, because HideBanner can run on an
        /// instance that Init has not set up.
        /// </summary>
        private void Hide()
        {
            if (ads == null)
                return;
            ads.Hide();
        }

        private void FetchBannerAdMediation(string adUnit)
        {
            ads.FetchBannerAd(adUnit);
        }

        private void FetchInterstitialAdMediation(string adUnit)
        {
            ads.FetchInterstitialAd(adUnit);
        }

        private void FetchVideoAdMediation(string adUnit)
        {
            ads.FetchVideoAd(adUnit);

        }

        private void FetchRewardedVideoAdMediation(string adUnit)
        {
            ads.FetchRewardedVideoAd(adUnit);
        }

        private bool isBannerReadyMediation()
        {
            return ads.IsBannerReady();
        }
        private bool isInterstitialReadyMediation()
        {
            return ads.IsInterstitialReady();
        }
        private bool isVideoReadyMediation()
        {
            return ads.IsVideoReady();
        }
        private bool isRewardedVideoReadyMediation()
        {
            return ads.IsRewardedVideoReady();
        }

        private void SetLoggingStatus(bool status)
        {
            ads.SetLogging(status);
        }

        /// <summary>
        /// Does nothing until the provider exists, then passes appID to the provider's InitTest.
        /// </summary>
        private void Test(string appID)
        {
            if (ads == null)
                return;
            ads.InitTest(appID);
        }

    }
}

// Stand-in for the Google Mobile Ads Unity plugin (ad service): every load fills at once, a shown
// ad reports opening and closing, a shown rewarded video also reports its reward. Prints a line for
// what it shows. Events are raised synchronously, after the state is set (handlers may re-enter).
using System;

// The failed-to-load and leaving-application events exist for the callers; every load fills.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api {
    public static class MobileAds {
        public static void Initialize(string appId) {
        }
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdSize {
        public static AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs {
        public string Message { get; set; }
    }

    public class Reward : EventArgs {
    }

    public class BannerView {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        private string adUnitId;
        private bool showing;

        public BannerView(string adUnitId, AdSize size, AdPosition position) {
            this.adUnitId = adUnitId;
        }

        // Loading a banner displays it.
        public void LoadAd(AdRequest request) {
            showing = true;
            Console.WriteLine("[Ads] banner shown: " + adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Hide() {
            if (!showing) {
                return;
            }
            showing = false;
            Console.WriteLine("[Ads] banner hidden: " + adUnitId);
        }

        public void Destroy() {
            Hide();
        }
    }

    /// <summary>
    /// What the interstitial and the rewarded video share: a load that fills, and a show of a
    /// loaded ad that reports opening, then closing.
    /// </summary>
    public abstract class FullScreenAd {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected string adUnitId;
        private bool loaded;

        protected void Load() {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() {
            return loaded;
        }

        public void Show() {
            if (!loaded) {
                return;
            }
            loaded = false;
            Console.WriteLine("[Ads] " + Kind + " shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnShown();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected abstract string Kind { get; }

        protected virtual void OnShown() {
        }

        public void Destroy() {
            loaded = false;
        }
    }

    public class InterstitialAd : FullScreenAd {
        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }

        protected override string Kind => "interstitial";

        public void LoadAd(AdRequest request) {
            Load();
        }
    }

    public class RewardBasedVideoAd : FullScreenAd {
        private static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance {
            get {
                if (instance == null) {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public event EventHandler<Reward> OnAdRewarded;

        protected override string Kind => "rewarded video";

        public void LoadAd(AdRequest request, string adUnitId) {
            this.adUnitId = adUnitId;
            Load();
        }

        /// <summary>
        /// The reward comes before the close.
        /// </summary>
        protected override void OnShown() {
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}

namespace GoogleMobileAdsMediationTestSuite.Api {
    public static class MediationTestSuite {
        public static void Show(string appId) {
            System.Console.WriteLine("[Ads] mediation test suite: " + appId);
        }
    }
}

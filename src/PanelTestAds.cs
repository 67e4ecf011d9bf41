using UnityEngine;
using Valratra.ThirdParties.Ads;
using UnityEngine.SceneManagement;

public class PanelTestAds : MonoBehaviour
{
   // Use this for initialization
   void Start ()
    {
        TestAds instance = new TestAds();
        // Sets up the ad service with a TestAds delegate when the panel starts; every button below
        // relies on it.
        Ads.Init("YOUR_ADMOB_APP_ID",instance);			
	}	
	
	public void ShowBanner ()
    {
        // The Android ads object shows a banner only in ShowBannerWithZoneId, so the fetch is
        // followed by the show. The other buttons only fetch; the delegate shows their ads.
        Ads.FetchBannerAd("");				
        Ads.ShowBannerWithZone("");
	}

    public void HideBanner()
    {
        Ads.HideBanner();
    }

    public void ShowIntersitial()
    {
        Ads.FetchInterstitialAd("");
    }

    public void ShowRewarded()
    {
        Ads.FetchRewardedVideoAd("");
    }

    public void GoToGameServicesScene()
    {
        SceneManager.LoadScene("TestGameServices");
    }

    public void GoToInAppsScene()
    {
        SceneManager.LoadScene("TestInApps");
    }
}

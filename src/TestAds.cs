/*
 * Ads delegate for testing. It shows an interstitial or rewarded video as soon as one finishes
 * loading, and ignores errors, clicks, closes, shows and rewards.
 */
using Valratra.ThirdParties.Ads;
using UnityEngine;

public class TestAds : AdsDelegate 
{
	public void OnAdsLoaded(Ads.AdTypes adType)
	{
        // Banner and video-interstitial loads match neither branch and show nothing.
        if (adType == Ads.AdTypes.INTERSTITIAL)
        {
            Ads.ShowInterstitialWithZone("");
        }
        else if(adType == Ads.AdTypes.VIDEOREWARDED)
        {
            Ads.ShowVideoRewardedWithZone("");
        }
	}

	public void OnError(string description, Ads.AdTypes type, string zoneId)
	{
        
	}

	public void OnClick(Ads.AdTypes adType, string provider, string zoneId)
	{
		
	}

	public void OnClose(Ads.AdTypes adType, string provider, string zoneId)
	{
		
	}

	public void OnShow(Ads.AdTypes adType, string provider, string zoneId)
	{
		
	}

	public void OnReward(Ads.AdTypes adType, string provider, string zoneId)
	{
		
	}
}

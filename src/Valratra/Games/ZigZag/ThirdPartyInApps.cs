/*
 * Registers a single non-consumable no-ads product and initializes purchasing. A successful
 * purchase of that product sets and saves SaveDataManager.NoAdsBought, which ThirdPartyAds checks
 * before it shows interstitials and banners.
 */
using UnityEngine;
using Valratra.ThirdParties.InApps;
using Valratra.DesignPatterns;

namespace Valratra.Games.ZigZag {
	
	public class ThirdPartyInApps : SingletonMonobehaviour<ThirdPartyInApps>, InAppsDelegate {

		private string _noAdsId 		= "YOUR_NO_ADS_PRODUCT_ID";
		
		public string NoAdsId { get { return _noAdsId; } }

		public void Init() {
			InApps.AddProduct(_noAdsId, InApps.InAppsType.NonConsumable);
			InApps.InitInApps(this);
		}
		
		public void PurchaseNoAds() {
			InApps.BuyProduct(_noAdsId);
		}

        #region InAppsDelegate Implementation

		public void OnInitialized(bool success) { }

        /// <summary>
        /// Failed purchases and purchases of other product IDs are ignored.
        /// </summary>
        public void OnPurchase(string productID, bool success) {
            if(success) {
                if(productID.Equals(_noAdsId)) {
                    UnlockNoAds();
                }
            }
        }

        #endregion
        
        #region Private

		private void UnlockNoAds () {
            SaveDataManager.Instance.NoAdsBought = true;
            SaveDataManager.Instance.Save();
		}

        #endregion
	}
}

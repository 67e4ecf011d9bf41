using UnityEngine;

namespace Valratra.ThirdParties.Ads {
	public class AdsFactory {

		/// <summary>
		/// Returns the editor object on any other platform, including the editor.
		/// </summary>
		public static AdsObject InitAdsObject() {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return new AdsObjectIOS();
			} else if (Application.platform == RuntimePlatform.Android) {
				return new AdsObjectAndroid();
			} else {
				return new AdsObjectEditor();
			}
		}
		
	}
	
}

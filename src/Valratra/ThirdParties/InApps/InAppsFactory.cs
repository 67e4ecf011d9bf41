/*
 * Chooses the in-app purchase object by Application.platform: iOS or Android implementations, and
 * null on every other platform, the editor included, so callers must handle a null result.
 */
using UnityEngine;

namespace Valratra.ThirdParties.InApps
{
    public class InAppsFactory
    {
        public static InAppsObject InitInAppsObject ()
    	{
    		InAppsObject adsObject;

    		if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
    			adsObject = new InAppsObjectIOS();
    		}
            else if (Application.platform == RuntimePlatform.Android)
            {
    			adsObject = new InAppsObjectAndroid();
    		}
    		else
            {
                adsObject = null;
    		}

    		return adsObject;
    	}
    }
}

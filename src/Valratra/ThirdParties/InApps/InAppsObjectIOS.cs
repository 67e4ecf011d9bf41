/*
 * iOS in-app purchase object whose methods take no action. The delegate passed to Init is not
 * stored, so no callbacks fire, and IsInitializated always returns false.
 */
using UnityEngine;

namespace Valratra.ThirdParties.InApps
{
    public class InAppsObjectIOS : InAppsObject
    {
        public void Init(InAppsDelegate delegateObject)
        {

        }

        public void RestorePurchases()
        {

        }

        public void AddProduct(string productID, InApps.InAppsType inAppsType)
        {

        }
        public void BuyProduct(string productID)
        {

        }
        public bool IsInitializated()
        {
            bool isInitializatd = false;

            return isInitializatd;
        }
    }
}

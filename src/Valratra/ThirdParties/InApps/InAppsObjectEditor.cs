/*
 * In-app purchase object that approves everything locally. BuyProduct immediately reports the
 * given product as purchased through the delegate saved by Init, IsInitializated always returns
 * true, and restoring and product registration do nothing.
 */
namespace Valratra.ThirdParties.InApps
{
    public class InAppsObjectEditor : InAppsObject 
    {
        InAppsDelegate _delegateInApps;
        
        public void Init(InAppsDelegate delegateObject)
        {
            _delegateInApps = delegateObject;
        }

        public void RestorePurchases()
        {
            
        }
        public void AddProduct(string productID, InApps.InAppsType inAppsType)
        {
            
        }

        public void BuyProduct(string productID)
        {
            _delegateInApps.OnPurchase(productID, true);
        }

        public bool IsInitializated()
        {
            bool inInitializated = true;
            return inInitializated;
        }  
    }
}

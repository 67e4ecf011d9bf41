/*
 * Static facade over a platform InAppsObject from InAppsFactory, and callers must keep its order.
 * AddProduct creates the single instance and its platform object and registers the product;
 * InitInApps then hands the delegate to that object. Until AddProduct has run, every other static
 * call returns at once and IsInitialized returns false.
 */
using UnityEngine;
using Valratra.ThirdParties.InApps;

namespace Valratra.ThirdParties.InApps
{
    public class InApps
    {
        /// <summary>
        /// The order must match Unity's ProductType (Consumable, NonConsumable, Subscription),
        /// because the Android object casts this enum to that type.
        /// </summary>
        public enum InAppsType{Consumable,NonConsumable,Subscription}

        private static InApps instance;

        private InAppsObject inApps;

        public InApps()
        {

        }

        public static void InitInApps(InAppsDelegate delegateObject)
        {
            if (instance == null)
            {
                // Returns silently if AddProduct has not run, so in that case the delegate is
                // never set.
                return;
            }

            instance.Init(delegateObject);
        }

        public  static void RestorePurchases()
        {
            if (instance == null)
            {
                return;
            }

            instance.RestoreInAppsPurchases();
        }

        public static bool IsInitialized()
        {
            if (instance == null)
            {
                return false;
            }

            return instance.IsInitializated();
        }

        public static void AddProduct(string productID, InAppsType inAppsType)
        {
            // Only the first call registers its product; once the instance exists, later calls
            // return without adding anything.
            if (instance == null)
            {
                instance = new InApps();
                instance.AddInAppsProduct(productID,inAppsType);
            }
        }

        public static void BuyProduct(string productID)
        {
            if (instance == null)
            {
                return;
            }

            instance.BuyInAppsProduct(productID);
        }

        public static InApps Instance
        {
            get
            {
                return instance;
            }
        }

        void Init(InAppsDelegate delegateObject)
        {
            // After AddProduct, inApps already exists, so the else branch passes the delegate on;
            // if inApps were null here, it would be created without Init being called.
            if (inApps == null)
            {
                inApps = InAppsFactory.InitInAppsObject();
            }
            else
            {
                inApps.Init(delegateObject);
            }
            
        }

        void RestoreInAppsPurchases()
        {
            inApps.RestorePurchases();
        }

        bool IsInitializated()
        {
            return inApps.IsInitializated();
        }

        void AddInAppsProduct(string productID, InAppsType inAppsType)
        {
            if (inApps == null)
            {
                inApps = InAppsFactory.InitInAppsObject();    
            }
   
            inApps.AddProduct(productID,inAppsType);
        }

        void BuyInAppsProduct(string productID)
        {
            inApps.BuyProduct(productID);
        }
    }
}

/*
 * Android InAppsObject built on Unity IAP. AddProduct fills a ConfigurationBuilder, and Init
 * stores the delegate and starts UnityPurchasing with that builder; the store then calls this
 * object back as its IStoreListener. The store controller and extensions are static, so every
 * instance shares them. Receipts are checked locally with CrossPlatformValidator, both for
 * products already owned at startup and for each new purchase, and results reach the delegate
 * through OnPurchase and OnInitialized.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Valratra.ThirdParties.InApps
{
    public class InAppsObjectAndroid : InAppsObject, IStoreListener
    {

        private InAppsDelegate inAppsDelegate;

        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;
        private ConfigurationBuilder _builder;

        public void Init(InAppsDelegate delegateObject)
        {
            inAppsDelegate = delegateObject;
            // Skips initialization when a controller is already stored, but still keeps the newly
            // passed delegate.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }

            // AddProduct must already have filled _builder. The outcome arrives later in
            // OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this,_builder);
        }

        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
               
                return;
            }
        }

        public void AddProduct(string productID, InApps.InAppsType inAppsType)
        {
            // Each call starts a fresh builder, so the builder holds only the product from the
            // latest call.
            _builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // The cast relies on matching enum order; for example, NonConsumable is 1 in
            // InAppsType and maps to ProductType.NonConsumable.
            _builder.AddProduct(productID, (ProductType)inAppsType);
        }

        public void BuyProduct(string productID)
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productID);
                
                // Unknown ids and products the store marks unavailable are dropped without telling
                // the delegate, and so is any call made before initialization.
                if (product != null && product.availableToPurchase)
                {
                    
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    
                }
            }
            else
            {

            }
        }

        public bool IsInitializated()
        {
            return IsInitialized();
        }

        bool IsInitialized()
        {  
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
        

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
            

            // Products that already carry a valid receipt, such as a non-consumable bought
            // earlier, are reported as purchased before OnInitialized(true) is sent.
            foreach (Product product in m_StoreController.products.all)
            {
                if (product != null && product.hasReceipt && IsReceiptValid(product.receipt))
                {
                    inAppsDelegate.OnPurchase(product.definition.id,true);
                }
            }

            inAppsDelegate.OnInitialized(true);
        }

        private bool IsReceiptValid(string receipt)
        {
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
                Application.identifier);
            try
            {
                // Validate throws IAPSecurityException for a receipt that fails the check; other
                // exceptions are not caught here.
                validator.Validate(receipt);
                return true;
            }
            catch (IAPSecurityException)
            {
                return false;
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            inAppsDelegate.OnInitialized(false);
        }

        public PurchaseProcessingResult  ProcessPurchase(PurchaseEventArgs args)
        {
            bool validPurchase = true;

            
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
                Application.identifier);
            try
            {
               
                var result = validator.Validate(args.purchasedProduct.receipt);
                
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    
                }
            }
            catch (IAPSecurityException)
            {
               
                validPurchase = false;
            }

            if (validPurchase)
            {
                inAppsDelegate.OnPurchase(args.purchasedProduct.definition.id,true);
            }
            else
            {
                inAppsDelegate.OnPurchase(args.purchasedProduct.definition.id,false);
            }
       
            // Complete is returned for valid and invalid receipts alike, so the store treats the
            // transaction as finished and does not deliver it again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // The failure is reported with the product's store-specific id, whereas the other
            // OnPurchase calls in this class pass definition.id.
            inAppsDelegate.OnPurchase(product.definition.storeSpecificId,false);
        }
    }
}

namespace Valratra.ThirdParties.InApps
{
    /// <summary>
    /// The platform store behind the InApps facade.
    /// </summary>
    public interface InAppsObject
    {
        void Init(InAppsDelegate delegateObject);

        void RestorePurchases();

        void AddProduct(string productID, InApps.InAppsType inAppsType);

        void BuyProduct(string productID);

        bool IsInitializated();
    }
}

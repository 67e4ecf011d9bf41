namespace Valratra.ThirdParties.InApps
{
    /// <summary>
    /// Receives the initialization and purchase results from the platform InAppsObject.
    /// </summary>
    public interface InAppsDelegate
    {
        void OnInitialized(bool success);

        void OnPurchase(string productID, bool success);
    }
}

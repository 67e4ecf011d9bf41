/*
 * In-app purchase delegate whose initialization and purchase callbacks ignore their arguments.
 */
using Valratra.ThirdParties.InApps;

public class TestInAppsDelegate : InAppsDelegate
{
    public void OnInitialized (bool success)
    {
        
    }

    public void OnPurchase(string productID,bool success)
    {
        
    }
}

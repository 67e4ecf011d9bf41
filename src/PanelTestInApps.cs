/*
 * Registers one non-consumable product before starting in-app purchasing, because InitInApps does
 * nothing until AddProduct has created the InApps instance. Its public handlers buy that product
 * or load the TestAds scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Valratra.ThirdParties.InApps;

public class PanelTestInApps : MonoBehaviour 
{
    void Start()
    {
        TestInAppsDelegate inAppsDelegate = new TestInAppsDelegate();

        InApps.AddProduct("com.valratra.games.zigzag.noads", InApps.InAppsType.NonConsumable);

        InApps.InitInApps(inAppsDelegate);
    }

    public void BuyInApp()
    {
        InApps.BuyProduct("com.valratra.games.zigzag.noads");
    }

    public void GoToAdsScene()
    {
        SceneManager.LoadScene("TestAds");
    }
}

/*
 * Unity test panel that hands a new TestGameServices delegate to GameServices.InitGameServices in
 * Start, then forwards each button handler to the matching GameServices call or loads the TestAds
 * scene.
 */
using UnityEngine;
using Valratra.ThirdParties.GameServices;
using UnityEngine.SceneManagement;

public class PanelTestGameServices : MonoBehaviour
{
    void Start()
    {
        TestGameServices instanceDelegate = new TestGameServices();
        GameServices.InitGameServices(instanceDelegate);
    }

     public void Authenticate()
    {
        GameServices.Authenticate();
    }

    public void SignOut()
    {
        GameServices.SignOut();
    }

    public void ShowAchievementsUI()
    {
        GameServices.ShowAchievementsUI();
    }

    public void ShowLeaderboardUI()
    {
        GameServices.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    public void GoToAdsScene()
    {
        SceneManager.LoadScene("TestAds");
    }
}

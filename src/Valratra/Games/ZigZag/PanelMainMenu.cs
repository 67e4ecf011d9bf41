/*
 * Main menu panel. ActivateControls connects its buttons to starting a game, opening settings or
 * the shop, buying no-ads, and showing the leaderboard or achievements UI. It also shows a marker
 * whenever some unbought hero is affordable, refreshed on each gem change until DeactivatePanel
 * unsubscribes.
 */
using Valratra.DesignPatterns;
using Valratra.UI;
using UnityEngine;

namespace Valratra.Games.ZigZag {
public class PanelMainMenu : ValratraPanel {

    [SerializeField]
    private GameObject CanBuyCallToAction;
    
    [SerializeField]
    private ValratraButton _startGameButton;
    [SerializeField]
    private ValratraButton _settingsButton;
    [SerializeField]
    private ValratraButton _shopButton;
    [SerializeField]
    private ValratraButton _noAdsButton;
    [SerializeField]
    private ValratraButton _leaderboardButton;
    [SerializeField]
    private ValratraButton _achievementButton;


    protected override void ActivatePanel() {
        
    }

    protected override void ActivateControls() {
        // Unsubscribing first stops handlers from stacking when controls are activated more than
        // once.
        DeactivateControls();

        _startGameButton.OnClick += OnStartGameButtonClick;
        _settingsButton.OnClick += OnSettingsButtonClick;
        _shopButton.OnClick += OnShopButtonClick;
        _noAdsButton.OnClick += OnNoAdsButtonClick;
        _leaderboardButton.OnClick += OnLeaderboardButtonClick;
        _achievementButton.OnClick += OnAchievementsButtonClick;
        
        // The marker is refreshed once now and then again whenever the gem count changes.
        RefreshCanBuyCallToAction();
        SaveDataManager.OnGemsChange -= RefreshCanBuyCallToAction;
        SaveDataManager.OnGemsChange += RefreshCanBuyCallToAction;

    }

    protected override void DeactivateControls() {
        _startGameButton.OnClick -= OnStartGameButtonClick;
        _settingsButton.OnClick -= OnSettingsButtonClick;
        _shopButton.OnClick -= OnShopButtonClick;
        _noAdsButton.OnClick -= OnNoAdsButtonClick;
        _leaderboardButton.OnClick -= OnLeaderboardButtonClick;
        _achievementButton.OnClick -= OnAchievementsButtonClick;
    }

    protected override void DeactivatePanel() {
        // The gem-change subscription ends here rather than in DeactivateControls, so the marker
        // keeps updating as long as the panel stays active.
        SaveDataManager.OnGemsChange -= RefreshCanBuyCallToAction;
    }

    /// <summary>
    /// Order of steps: start the game, open the game panel, then close the menu.
    /// </summary>
    private void OnStartGameButtonClick() {
        GameManager.Instance.StartGame();
        GameCanvas.Instance.PanelGame.Open();
        Close();
    }

    /// <summary>
    /// Close is not called, so the settings panel opens on top of the menu.
    /// </summary>
    private void OnSettingsButtonClick() {
        GameCanvas.Instance.PanelSettings.Open();
        AudioController.Instance.PlayButtonSound();
    }

    private void OnShopButtonClick() {
        GameCanvas.Instance.PanelShop.Open();
        AudioController.Instance.PlayButtonSound();
        Close();
    }

    private void OnNoAdsButtonClick() {
        SingletonMonobehaviour<ThirdPartyManager>.Instance.InApps.PurchaseNoAds();
        AudioController.Instance.PlayButtonSound();
    }

    private void OnLeaderboardButtonClick() {
        SingletonMonobehaviour<ThirdPartyManager>.Instance.GameServices.ShowLeaderboardUI();
        AudioController.Instance.PlayButtonSound();
    }

    private void OnAchievementsButtonClick() {
        SingletonMonobehaviour<ThirdPartyManager>.Instance.GameServices.ShowAchievementsUI();
        AudioController.Instance.PlayButtonSound();
    }


    /// <summary>
    /// The loop walks the BoughtHeroes indexes and turns the marker on for the first hero that is
    /// not bought and whose price is at or below the current gems. Example: with gems 150,
    /// BoughtHeroes [true, false] and a price of 100 for hero 1, the marker shows. With an empty
    /// list or nothing affordable, it is hidden.
    /// </summary>
    private void RefreshCanBuyCallToAction() {
        for (int i = 0; i < SingletonMonobehaviour<SaveDataManager>.Instance.BoughtHeroes.Count; i++) {
            if (!SingletonMonobehaviour<SaveDataManager>.Instance.BoughtHeroes[i] && SingletonMonobehaviour<SaveDataManager>.Instance.Gems >= SingletonMonobehaviour<PlayerSelection>.Instance.GetPriceForHero(i)) {
                CanBuyCallToAction.SetActive(true);
                return;
            }
        }
        CanBuyCallToAction.SetActive(false);
    }

}

}

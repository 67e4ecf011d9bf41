using Valratra.DesignPatterns;
using Valratra.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.Games.ZigZag {
/// <summary>
/// Shows the run's score and the best. Restart goes back to the menu; continue and the gems reward
/// each play a rewarded video and act only when it succeeds.
/// </summary>
public class PanelGameOver : ValratraPanel {

    [SerializeField]
    private Text _scoreText;
    [SerializeField]
    private Text _bestScoreText;

    [SerializeField]
    private ValratraButton _restartButton;
    [SerializeField]
    private ValratraButton _continueButton;
    [SerializeField]
    private ValratraButton _rewardButton;


    protected override void ActivatePanel() {
        _scoreText.text = ScoreManager.Instance.Score.ToString();
        _bestScoreText.text = SingletonMonobehaviour<SaveDataManager>.Instance.HighestScore.ToString();

        // Decided once per opening; a granted reward hides the button until the next one.
        _rewardButton.gameObject.SetActive(SingletonMonobehaviour<ThirdPartyManager>.Instance.Ads.ShouldShowRewardButton());
    }

    protected override void ActivateControls() {
        // Handlers are removed first so reopening the panel never adds duplicate subscriptions.
        DeactivateControls();

        _restartButton.OnClick += OnRestartButtonClick;
        _continueButton.OnClick += OnContinueButtonClick;
        _rewardButton.OnClick += OnRewardButtonClick;
    }

    protected override void DeactivateControls() {
        _restartButton.OnClick -= OnRestartButtonClick;
        _continueButton.OnClick -= OnContinueButtonClick;
        _rewardButton.OnClick -= OnRewardButtonClick;
    }

    protected override void DeactivatePanel() {
        // A video result that arrives after the panel has closed must not continue a run or give
        // gems.
        ThirdPartyManager.OnRewardedFinishedCallback -= OnContinueRewardedCallback;
        ThirdPartyManager.OnRewardedFinishedCallback -= OnRewardRewardedCallback;
    }

    private void OnRestartButtonClick() {
        GameManager.Instance.ResetGame();
        GameCanvas.Instance.PanelMainMenu.Open();
        Close();
    }

    private void OnContinueButtonClick() {
        ThirdPartyManager.OnRewardedFinishedCallback -= OnContinueRewardedCallback;
        ThirdPartyManager.OnRewardedFinishedCallback += OnContinueRewardedCallback;
        SingletonMonobehaviour<ThirdPartyManager>.Instance.Ads.ShowRewarded();
    }

    private void OnContinueRewardedCallback(bool isSuccess) {
        // The handler unsubscribes before acting, so a later rewarded result cannot act again.
        ThirdPartyManager.OnRewardedFinishedCallback -= OnContinueRewardedCallback;
        if (isSuccess) {
            GameManager.Instance.ContinueGame();
            GameCanvas.Instance.PanelGame.Open();
            Close();
        }
    }

    private void OnRewardButtonClick() {
        ThirdPartyManager.OnRewardedFinishedCallback -= OnRewardRewardedCallback;
        ThirdPartyManager.OnRewardedFinishedCallback += OnRewardRewardedCallback;
        SingletonMonobehaviour<ThirdPartyManager>.Instance.Ads.ShowRewarded();
    }

    private void OnRewardRewardedCallback(bool isSuccess) {
        ThirdPartyManager.OnRewardedFinishedCallback -= OnRewardRewardedCallback;
        if (isSuccess) {
            SingletonMonobehaviour<SaveDataManager>.Instance.Gems += SingletonMonobehaviour<ThirdPartyManager>.Instance.GemsPerAd;
            SingletonMonobehaviour<SaveDataManager>.Instance.Save();
            _rewardButton.gameObject.SetActive(false);
        }
    }
}

}

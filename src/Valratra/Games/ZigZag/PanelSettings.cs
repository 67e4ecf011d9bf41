/*
 * Settings panel that toggles audio, opens the terms page and closes itself on back. Its sound
 * icon shows SaveDataManager.AudioMuted and is refreshed on each activation and after each toggle.
 */
using Valratra.DesignPatterns;
using Valratra.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.Games.ZigZag {
public class PanelSettings : ValratraPanel {
    
    [SerializeField]
    private ValratraButton _soundButton;

    [SerializeField]
    private ValratraButton _termsButton;

    [SerializeField]
    private ValratraButton _backButton;


    [SerializeField]
    private Image _soundIcon;
    [SerializeField]
    private Sprite _soundOnSprite;
    [SerializeField]
    private Sprite _soundOffSprite;
    
    protected override void ActivatePanel() {
        // The icon is set on every activation so it matches the saved mute flag whenever the panel
        // appears.
        UpdateSoundIcon();
    }

    protected override void ActivateControls() {
        // Unsubscribing first keeps a single handler per button across repeated activations.
        DeactivateControls();

        _soundButton.OnClick += OnSoundButtonClick;
        _termsButton.OnClick += OnTermsButtonClick;
        _backButton.OnClick += OnBackButtonClick;
    }

    protected override void DeactivateControls() {
        _soundButton.OnClick -= OnSoundButtonClick;
        _termsButton.OnClick -= OnTermsButtonClick;
        _backButton.OnClick -= OnBackButtonClick;
    }

    protected override void DeactivatePanel() {

    }

    private void OnSoundButtonClick() {
        AudioController.Instance.ToggleAudio();
        AudioController.Instance.PlayButtonSound();
        // The icon is updated after the toggle and reads the flag back from SaveDataManager, not
        // from a local value.
        UpdateSoundIcon();
    }

    private void OnTermsButtonClick() {
        // Opens the terms page externally through Application.OpenURL, and the panel stays open.
        Application.OpenURL("https://privacy-policy.example/");
    }

    private void OnBackButtonClick() {
        Close();
    }


    private void UpdateSoundIcon() {
        _soundIcon.sprite = SingletonMonobehaviour<SaveDataManager>.Instance.AudioMuted ? _soundOffSprite : _soundOnSprite;
    }


}
 
}

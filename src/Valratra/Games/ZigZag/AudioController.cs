using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// Plays the UI sounds and keeps the saved mute flag applied to its AudioSource.
/// </summary>
public class AudioController : SingletonMonobehaviour<AudioController> {

    [SerializeField]
    private AudioSource _audioSource;
    [SerializeField]
    private AudioClip _buttonClip;
    [SerializeField]
    private AudioClip _errorClip;


    private void Start() {
        _audioSource.mute = SingletonMonobehaviour<SaveDataManager>.Instance.AudioMuted;
    }

    public void PlayButtonSound() {
        _audioSource.PlayOneShot(_buttonClip);
    }

    public void PlayErrorSound() {
        _audioSource.PlayOneShot(_errorClip);
    }

    public void ToggleAudio() {
        SingletonMonobehaviour<SaveDataManager>.Instance.AudioMuted = !SingletonMonobehaviour<SaveDataManager>.Instance.AudioMuted;
        SingletonMonobehaviour<SaveDataManager>.Instance.Save();
        _audioSource.mute = SingletonMonobehaviour<SaveDataManager>.Instance.AudioMuted;
    }
}

}

using System;
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// One point for each path piece that passes behind the player during a run. A run that beats the
/// saved best, or a better score loaded from the leaderboard, becomes the saved best.
/// </summary>
public class ScoreManager : SingletonMonobehaviour<ScoreManager> {

    public static event Action OnHighScoreChange = delegate {};

    public int Score { get; private set; }

    private bool _running = false;


    private void Start() {
        GameManager.OnStartGame += OnStartGame;
        GameManager.OnEndGame += OnEndGame;
        GameManager.OnResetGame += OnResetGame;
        PathGenerator.OnPathRotatedToEnd += OnPathRotatedToEnd;
        ThirdPartyManager.OnHighScoreLoadedCallback += OnHighScoreLoaded;
    }

    private void OnStartGame() {
        _running = true;
    }

    private void OnEndGame() {
        _running = false;

        if (Score > SingletonMonobehaviour<SaveDataManager>.Instance.HighestScore) {
            SingletonMonobehaviour<SaveDataManager>.Instance.HighestScore = Score;
            SingletonMonobehaviour<SaveDataManager>.Instance.Save();
            // Raised after the best is stored, since listeners read it from SaveDataManager.
            OnHighScoreChange();
        }
    }

    private void OnResetGame() {
        Score = 0;
    }

    private void OnPathRotatedToEnd() {
        if (_running)
            Score++;
    }

    private void OnHighScoreLoaded(int score) {
        if (score > SingletonMonobehaviour<SaveDataManager>.Instance.HighestScore) {
            SingletonMonobehaviour<SaveDataManager>.Instance.HighestScore = score;
            SingletonMonobehaviour<SaveDataManager>.Instance.Save();
        }
    }
}

}

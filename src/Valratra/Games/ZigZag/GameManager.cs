using System;
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// Starts, ends, continues and resets the run; the other parts follow its static events.
/// </summary>
public class GameManager : SingletonMonobehaviour<GameManager> {

    public static event Action OnStartGame = delegate {};
    public static event Action OnEndGame = delegate {};
    public static event Action OnContinueGame = delegate {};
    public static event Action OnResetGame = delegate {};

    [SerializeField]
    private PlayerController _playerController;
    public PlayerController PlayerController => _playerController;


    public void StartGame() {
        OnStartGame();
    }

    public void EndGame() {
        OnEndGame();
    }

    /// <summary>
    /// The path only starts rolling on OnStartGame, so continuing starts the run again.
    /// </summary>
    public void ContinueGame() {
        OnContinueGame();
        StartGame();
    }

    public void ResetGame() {
        OnResetGame();
    }
}

}

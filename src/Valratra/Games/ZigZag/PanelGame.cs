using Valratra.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.Games.ZigZag {
/// <summary>
/// Open during a run: shows the score, and hands over to PanelGameOver when the run ends.
/// </summary>
public class PanelGame : ValratraPanel {

    [SerializeField]
    private Text _scoreText;


    protected override void ActivatePanel() {
        UpdateScore();
        // Subscribed only while open, so a run that ends with the panel closed opens nothing.
        GameManager.OnEndGame -= OnEndGame;
        GameManager.OnEndGame += OnEndGame;
    }

    protected override void ActivateControls() {

    }

    protected override void DeactivateControls() {

    }

    protected override void DeactivatePanel() {
        GameManager.OnEndGame -= OnEndGame;
    }

    private void Update() {
        UpdateScore();
    }

    private void UpdateScore() {
        _scoreText.text = ScoreManager.Instance.Score.ToString();
    }

    private void OnEndGame() {
        GameCanvas.Instance.PanelGameOver.Open();
        Close();
    }
}

}

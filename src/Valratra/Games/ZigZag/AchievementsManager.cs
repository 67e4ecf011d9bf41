using System.Collections.Generic;
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// Unlocks the all-heroes achievement and, when a run ends, each score achievement whose
/// threshold the run reached. Threshold i is score achievement i (0 to 3).
/// </summary>
public class AchievementsManager : SingletonMonobehaviour<AchievementsManager> {

    [SerializeField]
    private List<int> _scoreThresholds;


    private void Start() {
        GameManager.OnEndGame += OnEndGame;
    }

    public void CheckAllHeroesAchievement() {
        if (SingletonMonobehaviour<SaveDataManager>.Instance.BoughtHeroes.TrueForAll(bought => bought))
            SingletonMonobehaviour<ThirdPartyManager>.Instance.GameServices.UnlockAllCharactersAchievement();
    }

    private void OnEndGame() {
        for (int i = 0; i < _scoreThresholds.Count; i++) {
            if (ScoreManager.Instance.Score >= _scoreThresholds[i])
                SingletonMonobehaviour<ThirdPartyManager>.Instance.GameServices.UnlockScoreAchievemnt(i);
        }
    }
}

}

using System;
using System.Collections.Generic;
using System.IO;
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// The player's progress, loaded in Awake from a JSON file under the persistent data path and
/// written back on Save. Without a file it starts fresh, with only the first hero owned.
/// </summary>
public class SaveDataManager : SingletonMonobehaviour<SaveDataManager> {

    [Serializable]
    private class SaveData {
        public int Gems;
        public List<bool> BoughtHeroes = new List<bool> { true };
        public int CurrentHero;
        public bool AudioMuted;
        public bool NoAdsBought;
        public int HighestScore;
        public int DailyGemsCurrentTier;
        public long DailyGemsLastClaimDate;
    }

    public static event Action OnGemsChange = delegate {};

    private SaveData _data;

    private string FilePath => Path.Combine(Application.persistentDataPath, "save.json");

    public int Gems {
        get => _data.Gems;
        set {
            _data.Gems = value;
            OnGemsChange();
        }
    }

    /// <summary>
    /// One flag per hero, read and set by hero index.
    /// </summary>
    public List<bool> BoughtHeroes => _data.BoughtHeroes;

    public int CurrentHero { get => _data.CurrentHero; set => _data.CurrentHero = value; }
    public bool AudioMuted { get => _data.AudioMuted; set => _data.AudioMuted = value; }
    public bool NoAdsBought { get => _data.NoAdsBought; set => _data.NoAdsBought = value; }
    public int HighestScore { get => _data.HighestScore; set => _data.HighestScore = value; }
    public int DailyGemsCurrentTier { get => _data.DailyGemsCurrentTier; set => _data.DailyGemsCurrentTier = value; }

    /// <summary>
    /// A UTC file time; 0 on a fresh start.
    /// </summary>
    public long DailyGemsLastClaimDate { get => _data.DailyGemsLastClaimDate; set => _data.DailyGemsLastClaimDate = value; }


    protected override void Awake() {
        base.Awake();

        _data = File.Exists(FilePath) ? JsonUtility.FromJson<SaveData>(File.ReadAllText(FilePath)) : new SaveData();
    }

    private void Start() {
        // The hero count is PlayerSelection's, ready once every Awake has run. Heroes added since
        // the last save start unbought.
        while (BoughtHeroes.Count < SingletonMonobehaviour<PlayerSelection>.Instance.HeroesCount)
            BoughtHeroes.Add(false);
    }

    public void Save() {
        File.WriteAllText(FilePath, JsonUtility.ToJson(_data));
    }
}

}

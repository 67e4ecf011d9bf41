/*
 * Runs a daily gem reward that becomes claimable once a per-tier wait has passed since the last
 * claim. The current tier index and the last claim time live in fields that are loaded from
 * SaveDataManager and written back to it after each claim. Start loads this state and then calls
 * OnEnable, which wires the claim button and shows either the claimable view or a countdown. The
 * countdown coroutine re-checks once a second until the wait has elapsed. A claim either pays out
 * at once or waits for a successful rewarded ad, then advances the tier, restarts the timer and
 * saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valratra.DesignPatterns;
using Valratra.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.Games.ZigZag {

public class DailyGemsController : MonoBehaviour {

    /// <summary>
    /// Gems is the amount awarded for this tier, Hours is the wait after the previous claim before
    /// it can be claimed, and ShowAd makes the claim go through a rewarded ad first.
    /// </summary>
    [Serializable]
    public class Tier {
        public int Gems;
        public float Hours;
        public bool ShowAd = true;
    }

    /// <summary>
    /// Chooses the next tier after the last one is claimed: LOOP goes back to index 0 and
    /// REPEAT_LAST keeps using the final tier.
    /// </summary>
    public enum EnumMode {
        LOOP, REPEAT_LAST
    }

    [SerializeField]
    private List<Tier> Tiers;

    [SerializeField]
    private EnumMode _mode;

    [SerializeField]
    private GameObject _activeGameObject;
    [SerializeField]
    private GameObject _inactiveGameObject;
    [SerializeField]
    private GameObject _animGameObject;

    [SerializeField]
    private ValratraButton _activeButton;

    [SerializeField]
    private Text _gemsActiveText;
    [SerializeField]
    private Text _gemsInactiveText;
    [SerializeField]
    private Text _gemsAnimText;
    [SerializeField]
    private Text _timeText;


    private DateTime _lastClaimDate;

    private int _currentTier = 0;

    /// <summary>
    /// A single WaitForSeconds instance is cached and reused on every tick of the countdown.
    /// </summary>
    private WaitForSeconds _timerWait = new WaitForSeconds(1);

    /// <summary>
    /// Unity calls OnEnable before Start, before LoadData has run. This flag makes that first call
    /// return early, and Start then calls OnEnable itself once the data is loaded.
    /// </summary>
    bool _start = false;


    private void Start() {
        LoadData();

        _animGameObject.SetActive(false);

        _start = true;

        OnEnable();
    }

    private void OnEnable() {
        if (!_start)
            return;

        // Removing the handler before adding it keeps exactly one subscription, however many times
        // the object is re-enabled.
        _activeButton.OnClick -= OnActiveButtonClick;
        _activeButton.OnClick += OnActiveButtonClick;

        _animGameObject.SetActive(false);
        
        if (IsRewardActive())
            SetActive();
        else
            SetInactive();

        SetGems();
    }

    private bool IsRewardActive() {
        // Tiers must be non-empty and _currentTier must be a valid index. Example: with Hours 24
        // and a last claim 30 hours ago, 30 >= 24, so the reward is claimable.
        return (DateTime.Now - _lastClaimDate).TotalHours >= Tiers[_currentTier].Hours;
    }

    private void SetActive() {
        _activeGameObject.SetActive(true);
        _inactiveGameObject.SetActive(false);
        _animGameObject.SetActive(false);
    }

    private void SetInactive() {
        _activeGameObject.SetActive(false);
        _inactiveGameObject.SetActive(true);

        StartCoroutine(CheckTimeCoroutine());
    }

    private IEnumerator CheckTimeCoroutine() {
        while (!IsRewardActive()) {
            var timeRemaining = _lastClaimDate.AddHours(Tiers[_currentTier].Hours) - DateTime.Now;
            // TotalHours is truncated rather than wrapped at 24. Example: 1 day 2 h 5 m 9 s
            // remaining gives "26:05:09".
            _timeText.text = $"{((int)timeRemaining.TotalHours).ToString("00")}:{timeRemaining.Minutes.ToString("00")}:{timeRemaining.Seconds.ToString("00")}";
            yield return _timerWait;
        }

        SetActive();
    }

    private void OnActiveButtonClick() {
        // ShowAd on the tier being claimed decides the path.
        if (Tiers[_currentTier].ShowAd) {
            ThirdPartyManager.OnRewardedFinishedCallback -= OnRewardedCallback;
            // The handler removes itself in OnRewardedCallback, so each subscription handles only
            // one ad result.
            ThirdPartyManager.OnRewardedFinishedCallback += OnRewardedCallback;
            SingletonMonobehaviour<ThirdPartyManager>.Instance.Ads.ShowRewarded();
        }
        else
            GiveReward();
    }

    private void OnRewardedCallback(bool isSuccess) {
        ThirdPartyManager.OnRewardedFinishedCallback -= OnRewardedCallback;
        // On a failed ad nothing is awarded and the claim view stays active.
        if (isSuccess)
            GiveReward();
    }

    private void GiveReward() {
        // The gems are added and shown before _currentTier is incremented, so the player receives
        // the amount of the tier just claimed.
        SingletonMonobehaviour<SaveDataManager>.Instance.Gems += Tiers[_currentTier].Gems;

        _gemsAnimText.text = $"+{Tiers[_currentTier].Gems}";
        _animGameObject.SetActive(true);

        _currentTier++;
        // Example with 3 tiers: after claiming index 2 the index becomes 3, which LOOP turns into
        // 0 and REPEAT_LAST turns into 2.
        if (_currentTier >= Tiers.Count) {
            if (_mode == EnumMode.LOOP)
                _currentTier = 0;
            if (_mode == EnumMode.REPEAT_LAST)
                _currentTier = Tiers.Count - 1;
        }

        // The countdown restarts from now and uses the Hours of the newly selected tier.
        _lastClaimDate = DateTime.Now;

        SetInactive();
        SetGems();
        
        SaveData();
    }

    private void SetGems() {
        _gemsActiveText.text = $"+{Tiers[_currentTier].Gems}";
        _gemsInactiveText.text = $"+{Tiers[_currentTier].Gems}";
    }

    private void LoadData() {
        _currentTier = SingletonMonobehaviour<SaveDataManager>.Instance.DailyGemsCurrentTier;
        // The claim time is stored as a UTC file time and converted to local time, so it can be
        // compared with DateTime.Now.
        _lastClaimDate = DateTime.FromFileTimeUtc(SingletonMonobehaviour<SaveDataManager>.Instance.DailyGemsLastClaimDate).ToLocalTime();
    }

    private void SaveData() {
        SingletonMonobehaviour<SaveDataManager>.Instance.DailyGemsCurrentTier = _currentTier;
        SingletonMonobehaviour<SaveDataManager>.Instance.DailyGemsLastClaimDate = _lastClaimDate.ToFileTimeUtc();
        SingletonMonobehaviour<SaveDataManager>.Instance.Save();
    }

}

}

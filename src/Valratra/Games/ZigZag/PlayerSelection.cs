using System.Collections.Generic;
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// The hero models under the player; only the selected one is shown. Its position steps left and
/// right with wrap-around, in step with PanelShop's index.
/// </summary>
public class PlayerSelection : SingletonMonobehaviour<PlayerSelection> {

    [SerializeField]
    private List<CharacterShopData> _heroes;

    private int _selectedIndex = 0;

    public int HeroesCount => _heroes.Count;


    private void Start() {
        SelectPlayer(SingletonMonobehaviour<SaveDataManager>.Instance.CurrentHero);
    }

    public int GetPriceForHero(int index) {
        return _heroes[index].Price;
    }

    public string GetNameForHero(int index) {
        return _heroes[index].Name;
    }

    public void SelectPlayer(int index) {
        _selectedIndex = index;
        for (int i = 0; i < _heroes.Count; i++)
            _heroes[i].gameObject.SetActive(i == index);
    }

    public void MoveToLeftPlayer() {
        SelectPlayer(_selectedIndex > 0 ? _selectedIndex - 1 : _heroes.Count - 1);
    }

    public void MoveToRightPlayer() {
        SelectPlayer(_selectedIndex < _heroes.Count - 1 ? _selectedIndex + 1 : 0);
    }
}

}

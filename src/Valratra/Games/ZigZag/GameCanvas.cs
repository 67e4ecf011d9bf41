/*
 * Exposes the game's UI panels through the canvas so other code can reach them via
 * GameCanvas.Instance. It opens the main menu once the third-party services report that they have
 * loaded.
 */
using Valratra.DesignPatterns;
using Valratra.UI;
using UnityEngine;

namespace Valratra.Games.ZigZag {
public class GameCanvas : ValratraCanvas<GameCanvas> {

    [SerializeField]
    private PanelGame _panelGame;
    public PanelGame PanelGame => _panelGame;

    [SerializeField]
    private PanelGameOver _panelGameOver;
    public PanelGameOver PanelGameOver => _panelGameOver;
    
    [SerializeField]
    private PanelMainMenu _panelMainMenu;
    public PanelMainMenu PanelMainMenu => _panelMainMenu;

    [SerializeField]
    private PanelSettings _panelSettings;
    public PanelSettings PanelSettings => _panelSettings;

    [SerializeField]
    private PanelShop _panelShop;
    public PanelShop PanelShop => _panelShop;


    private void Start() {
        // If loading has already finished, the menu opens immediately. Otherwise it opens when the
        // OnThirdPartiesLoaded event fires.
        if (!SingletonMonobehaviour<ThirdPartyManager>.Instance.ThirdPartiesLoaded)
            ThirdPartyManager.OnThirdPartiesLoaded += OnThirdPartiesLoadedHandler;
        else 
            OnThirdPartiesLoadedHandler();
    }

    private void OnThirdPartiesLoadedHandler() {
         _panelMainMenu.Open();
    }
}

}

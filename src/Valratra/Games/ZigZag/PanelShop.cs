/*
 * Drives a hero shop screen where the player browses heroes, buys them with gems and picks the one
 * in use. Opening the panel starts browsing at the saved current hero and subscribes to gem
 * changes. The left and right buttons wrap the browsed index and move the PlayerSelection display
 * in step. The buy button either selects an owned hero or pays for it and then selects it, saving
 * each time. Closing the panel unsubscribes from gem changes and sets the display back to the
 * saved hero.
 */
using Valratra.DesignPatterns;
using Valratra.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.Games.ZigZag
{
    public class PanelShop : ValratraPanel
    {
        [SerializeField]
        private Text _gemsText;

        [SerializeField]
        private Text _characterNameText;

        [SerializeField]
        private Text _buyButtonBoughtText;

        [SerializeField]
        private Text _buyButtonPriceText;

        [SerializeField]
        private Image _buyButtonGemImage;

        [SerializeField]
        private ValratraButton _leftButton;

        [SerializeField]
        private ValratraButton _rightButton;

        [SerializeField]
        private ValratraButton _buyButton;

        [SerializeField]
        private ValratraButton _backButton;


        /// <summary>
        /// Set in Awake, before any tint is applied, so UpdateBuyButton can restore the price text
        /// after turning it red.
        /// </summary>
        private Color _priceOriginalColor;


        /// <summary>
        /// The hero being browsed, which is not always the saved current hero; the wrapping in the
        /// arrow handlers keeps it within 0 to HeroesCount - 1.
        /// </summary>
        private int _selectedHeroIndex = 0;



        ///////////
        // BASIC //
        ///////////

        protected override void Awake()
        {
            base.Awake();
            _priceOriginalColor = _buyButtonPriceText.color;
        }

        protected override void ActivatePanel()
        {
            // Browsing restarts at the saved hero each time the panel opens.
            _selectedHeroIndex = SingletonMonobehaviour<SaveDataManager>.Instance.CurrentHero;
            // The event is static, so this subscription must be paired with the removal in
            // DeactivatePanel.
            SaveDataManager.OnGemsChange += OnGemsChangeHandler;

            UpdateCharacterName();
            UpdateCurrentGems();
            UpdateBuyButton();
        }

        protected override void ActivateControls()
        {
            // Removes any earlier subscriptions first so that activating again does not stack
            // handlers.
            DeactivateControls();

            _leftButton.OnClick += OnLeftButtonClick;
            _rightButton.OnClick += OnRightButtonClick;
            _buyButton.OnClick += OnBuyButtonClick;
            _backButton.OnClick += OnBackButtonClick;
        }

        protected override void DeactivateControls()
        {
            _leftButton.OnClick -= OnLeftButtonClick;
            _rightButton.OnClick -= OnRightButtonClick;
            _buyButton.OnClick -= OnBuyButtonClick;
            _backButton.OnClick -= OnBackButtonClick;
        }

        protected override void DeactivatePanel()
        {
            SaveDataManager.OnGemsChange -= OnGemsChangeHandler;

            // Browsing may have left the display on an unbought hero, so closing puts it back on
            // the hero actually in use.
            SingletonMonobehaviour<PlayerSelection>.Instance.SelectPlayer(SingletonMonobehaviour<SaveDataManager>.Instance.CurrentHero);
        }


        //////////////////////////
        // AUXILIARY OPERATIONS //
        //////////////////////////

        private void OnGemsChangeHandler()
        {
            UpdateCurrentGems();
        }

        private void OnLeftButtonClick()
        {
            _selectedHeroIndex--;
            // Wraps backwards: with 5 heroes, index 0 becomes -1 and then 4.
            if (_selectedHeroIndex < 0)
            {
                _selectedHeroIndex = SingletonMonobehaviour<PlayerSelection>.Instance.HeroesCount - 1;
            }
            // The index and the PlayerSelection display move together and must stay matched.
            SingletonMonobehaviour<PlayerSelection>.Instance.MoveToLeftPlayer();

            UpdateCharacterName();
            UpdateBuyButton();

            SingletonMonobehaviour<AudioController>.Instance.PlayButtonSound();
        }

        private void OnRightButtonClick()
        {
            _selectedHeroIndex++;
            // Wraps forwards: with 5 heroes, index 4 becomes 5, which is above 4, so it resets to
            // 0.
            if (_selectedHeroIndex > SingletonMonobehaviour<PlayerSelection>.Instance.HeroesCount - 1)
            {
                _selectedHeroIndex = 0;
            }
            SingletonMonobehaviour<PlayerSelection>.Instance.MoveToRightPlayer();

            UpdateCharacterName();
            UpdateBuyButton();

            SingletonMonobehaviour<AudioController>.Instance.PlayButtonSound();
        }

        private void OnBuyButtonClick()
        {
            if (IsHeroBought(_selectedHeroIndex))    // Is it bought?
            {
                // Owned hero: it becomes current, and the refresh then shows "IN USE".
                SelectHero(_selectedHeroIndex);
                SingletonMonobehaviour<SaveDataManager>.Instance.Save();
                UpdateBuyButton();
                SingletonMonobehaviour<AudioController>.Instance.PlayButtonSound();
            }
            else
            {
                if (CanPayHero(_selectedHeroIndex)) // Do we have enough gems?
                {
                    // Gems are taken and ownership recorded before the hero is selected, and Save
                    // then stores gems, ownership and current hero together.
                    PayHero(_selectedHeroIndex);
                    SelectHero(_selectedHeroIndex);
                    SingletonMonobehaviour<SaveDataManager>.Instance.Save();
                    UpdateBuyButton();
                }
                else
                {
                    // Only a shortfall of gems plays the error sound.
                    SingletonMonobehaviour<AudioController>.Instance.PlayErrorSound();
                }
            }
        }

        private void OnBackButtonClick()
        {
            // The main menu opens before this panel closes itself.
            SingletonMonobehaviour<GameCanvas>.Instance.PanelMainMenu.Open();

            SingletonMonobehaviour<AudioController>.Instance.PlayButtonSound();

            Close();
        }

        private void UpdateCurrentGems()
        {
            _gemsText.text = SingletonMonobehaviour<SaveDataManager>.Instance.Gems.ToString();
        }

        private bool IsHeroBought(int heroIndex)
        {
            // The index is used directly on BoughtHeroes, so it must lie within that array.
            return SingletonMonobehaviour<SaveDataManager>.Instance.BoughtHeroes[heroIndex];
        }

        private bool CanPayHero(int heroIndex)
        {
            // Equal counts as enough: 100 gems cover a price of 100.
            return SingletonMonobehaviour<SaveDataManager>.Instance.Gems >= GetHeroPrice(heroIndex);
        }

        private void PayHero(int heroIndex)
        {
            SingletonMonobehaviour<SaveDataManager>.Instance.Gems -= GetHeroPrice(heroIndex);
            SingletonMonobehaviour<SaveDataManager>.Instance.BoughtHeroes[heroIndex] = true;
            // Runs after the hero is marked bought, so the check sees the new purchase.
            SingletonMonobehaviour<AchievementsManager>.Instance.CheckAllHeroesAchievement();
        }

        private int GetHeroPrice(int heroIndex)
        {
            return SingletonMonobehaviour<PlayerSelection>.Instance.GetPriceForHero(heroIndex);
        }

        private void SelectHero(int heroIndex)
        {
            SingletonMonobehaviour<SaveDataManager>.Instance.CurrentHero = _selectedHeroIndex;
        }

        private void UpdateCharacterName()
        {
            _characterNameText.text = SingletonMonobehaviour<PlayerSelection>.Instance.GetNameForHero(_selectedHeroIndex);
        }

        private void UpdateBuyButton()
        {
            // There are three states: bought and current shows a disabled "IN USE", bought but not
            // current shows an enabled "USE", and unbought shows the price.
            bool isBought = IsHeroBought(_selectedHeroIndex);

            _buyButtonBoughtText.gameObject.SetActive(isBought);
            _buyButtonPriceText.gameObject.SetActive(!isBought);
            _buyButtonGemImage.gameObject.SetActive(!isBought);

            if (isBought)
            {
                if (_selectedHeroIndex == SingletonMonobehaviour<SaveDataManager>.Instance.CurrentHero)
                {
                    _buyButtonBoughtText.text = "IN USE";
                    _buyButton.Button.interactable = false;
                    // The label alpha follows the button's disabled colour so the text fades along
                    // with the button.
                    ChangeTextAlpha(_buyButtonBoughtText, _buyButton.Button.colors.disabledColor.a);
                }
                else
                {
                    _buyButtonBoughtText.text = "USE";
                    _buyButton.Button.interactable = true;
                    ChangeTextAlpha(_buyButtonBoughtText, _buyButton.Button.colors.normalColor.a);
                }
            }
            else
            {
                _buyButtonPriceText.text = GetHeroPrice(_selectedHeroIndex).ToString();
                _buyButton.Button.interactable = true;

                // The price turns red when gems fall short and otherwise gets its stored colour
                // back.
                if (CanPayHero(_selectedHeroIndex))
                {
                    _buyButtonPriceText.color = _priceOriginalColor;
                }
                else
                {
                    _buyButtonPriceText.color = Color.red;
                }
            }
        }

        private void ChangeTextAlpha(Text t, float a)
        {
            // Color is a struct, so it is copied, changed and then assigned back.
            Color newC = t.color;
            newC.a = a;
            t.color = newC;
        }
    }
}

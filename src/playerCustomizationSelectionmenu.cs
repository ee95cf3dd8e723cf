/*
 * Drives the player customization screen: choosing the team, buying performance levels, and
 * picking skin, shirt and shoe textures for the player's shared materials. Start loads the saved
 * team, gym values and texture indices, and shows only the main widget. The skin, uniform and
 * shoes buttons set the static customMenuState and swap to the edit widget, and ItemButtonClicked
 * reads that state to decide which material to change and which index to save. Team arrows cycle
 * through the international team list and store the choice in ControllerScript and PlayerPrefs.
 * The back button either leaves the edit widget or picks a scene or menu from the substate and
 * game mode.
 */
using System;
using UnityEngine;

public class playerCustomizationSelectionmenu : MonoBehaviour
{
    public enum customPlayerMenuState
    {
        NONE,
        SKIN_MENU,
        UNIFORM_MENU,
        SHOES_MENU
    }

    public UILabel clubName;

    private int number = 1;

    /// <summary>
    /// Current position in the team list, kept between 1 and the last index by the arrow handlers;
    /// index 0 is never selected.
    /// </summary>
    private int indexOfTeam1 = 1;

    private string name;

    public Material playerShirt;

    public Material playerShort;

    public Material playerSkin;

    public Material playerShoes;

    public GameObject mainWidget;

    public GameObject editWidget;

    public GameObject skinWidget;

    public GameObject uniformWidget;

    public GameObject shoesWidget;

    public GameObject uniformPack1;

    public GameObject uniformPack2;

    /// <summary>
    /// Texture index parsed from the name of the last clicked item button.
    /// </summary>
    private int buttonNumber;

    public UILabel buyPerformanceLabel;

    public UILabel player_current_performance;

    private int difference;

    private string country;

    public UISprite team1Logo;

    /// <summary>
    /// Team list captured in Start; its length sets the wrap points for both team arrows.
    /// </summary>
    private string[] arrayOfTeamLogo;

    /// <summary>
    /// currentPerformance shows the owned level as a fraction, and nextPerformance previews the
    /// next level 0.1 higher.
    /// </summary>
    public UISlider currentPerformance;

    public UISlider nextPerformance;

    /// <summary>
    /// Static, so the last chosen edit mode outlives this menu object; Start does not reset it, and
    /// only okButtonClicked returns it to NONE.
    /// </summary>
    public static customPlayerMenuState customMenuState;

    private void Start()
    {
        GameConstants.loadMySelectedTeam();
        this.arrayOfTeamLogo = ControllerScript.getArrayOfTopInternationalTeams;
        this.indexOfTeam1 = ControllerScript.team1;
        this.team1Logo.spriteName = ControllerScript.team1Name;
        GameConstants.loadAllPlayerGymValues();
        this.mainWidget.SetActive(true);
        this.editWidget.SetActive(false);
        this.skinWidget.SetActive(false);
        this.uniformWidget.SetActive(false);
        this.shoesWidget.SetActive(false);
        this.uniformPack1.SetActive(true);
        this.uniformPack2.SetActive(false);
        this.clubName.text = ControllerScript.team1Name;
        MenuManager.state = MenuManager.MenuState.PLAYER_CUSTOM_MENU;
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.MAIN_CUSTOMMENU_STATE;
        // Textures are assigned straight from Resources.Load without instancing, using the indices
        // saved by ItemButtonClicked.
        this.playerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + GameConstants.loadPlayerShirt()) as Texture2D;
        this.playerSkin.mainTexture = Resources.Load("Textures/Skins/Skin_" + GameConstants.loadPlayerSkin()) as Texture2D;
        this.playerShoes.mainTexture = Resources.Load("Textures/Shoes/Shoe_" + GameConstants.loadPlayerShoes()) as Texture2D;
        // At 70 the sliders show 0.7 and 0.8 and the price comes from playerGymUpgradeLevel[8]. At
        // the 90 cap, the buy button's parent is destroyed rather than hidden, and nextPerformance
        // keeps its scene value.
        this.player_current_performance.text = string.Empty + GameConstants.PLAYER_PERFORMANCE_VALUE + "%";
        this.currentPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f;
        if (GameConstants.PLAYER_PERFORMANCE_VALUE != 90f)
        {
            this.nextPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f + 0.1f;
            this.buyPerformanceLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)GameConstants.PLAYER_PERFORMANCE_VALUE / 10 + 1];
        }
        else
        {
            UnityEngine.Object.Destroy(this.buyPerformanceLabel.gameObject.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Moves to the next team and wraps back to 1, not 0: with 20 entries, index 19 becomes 1. The
    /// logo pops from zero scale, tournaments are reset, and the name is written to the clubName
    /// pref so the choice persists.
    /// </summary>
    public void downTeamClicked()
    {
        if (++this.indexOfTeam1 >= this.arrayOfTeamLogo.Length)
        {
            this.indexOfTeam1 = 1;
        }
        this.team1Logo.spriteName = ControllerScript.getArrayOfTopInternationalTeams[this.indexOfTeam1];
        ControllerScript.team1 = this.indexOfTeam1;
        ControllerScript.team1Name = this.team1Logo.spriteName;
        this.team1Logo.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
        iTween.ScaleTo(this.team1Logo.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.05f));
        GameConstants.resetTournaments();
        this.clubName.text = ControllerScript.team1Name;
        PlayerPrefs.SetString("clubName", ControllerScript.team1Name);
    }

    /// <summary>
    /// Moves to the previous team and wraps from 1 to the last index, so with 20 entries 1 becomes
    /// 19. The other updates match downTeamClicked, with an easeOutBounce scale added.
    /// </summary>
    public void upTeamClicked()
    {
        if (--this.indexOfTeam1 < 1)
        {
            this.indexOfTeam1 = this.arrayOfTeamLogo.Length - 1;
        }
        this.team1Logo.spriteName = ControllerScript.getArrayOfTopInternationalTeams[this.indexOfTeam1];
        ControllerScript.team1 = this.indexOfTeam1;
        ControllerScript.team1Name = this.team1Logo.spriteName;
        this.team1Logo.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
        iTween.ScaleTo(this.team1Logo.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.05f, "EaseType", "easeOutBounce"));
        GameConstants.resetTournaments();
        this.clubName.text = ControllerScript.team1Name;
        PlayerPrefs.SetString("clubName", ControllerScript.team1Name);
    }

    /// <summary>
    /// Buys one performance level priced by the next level's index. Unlike the gym menu,
    /// updateCoins here only refreshes the header, so this method updates the preview slider and
    /// price itself.
    /// </summary>
    public void increasePerformanceButton()
    {
        if (GameConstants.PLAYER_PERFORMANCE_VALUE < 90f && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10f) + 1])
        {
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10f) + 1]);
            GameConstants.PLAYER_PERFORMANCE_VALUE += 10f;
            if (GameConstants.PLAYER_PERFORMANCE_VALUE >= 90f)
            {
                UnityEngine.Object.Destroy(this.buyPerformanceLabel.gameObject.transform.parent.gameObject);
            }
            iTween.ScaleFrom(this.player_current_performance.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(this.player_current_performance.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.4f));
            this.player_current_performance.text = string.Empty + GameConstants.PLAYER_PERFORMANCE_VALUE + "%";
            this.currentPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f;
            this.updateCoins();
            GameConstants.setPerformance();
            GameConstants.loadAllPlayerGymValues();
            // The test reads the preview left by the previous level, not the new value. Buying
            // from 70 to 80 moves the preview from 0.8 to about 0.9. Buying from 80 to 90, when
            // the buy button has just been destroyed, skips the label update.
            if (this.nextPerformance.value < 0.9f)
            {
                this.nextPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f + 0.1f;
                this.buyPerformanceLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10f) + 1];
            }
        }
        else
        {
            // The shortfall is the next level's price minus current coins, stored for
            // insufficientAmountPopUp.
            this.difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10f) + 1] - GameConstants.getCoins();
            this.insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Same popup flow as the gym menu: the shortfall goes to GameConstants, one subscription is
    /// added to the static confirm event, then the dialog prefab is spawned.
    /// </summary>
    private void insufficientAmountPopUp()
    {
        GameConstants.neededCoins = this.difference;
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += this.AlertDialogConfirmButtonClicked;
        InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
        AlertDialogManager.enableCloseButton = true;
        UnityEngine.Object.Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
    }

    /// <summary>
    /// Removes the subscription added by the popup that raised it.
    /// </summary>
    private void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= this.AlertDialogConfirmButtonClicked;
    }

    /// <summary>
    /// Only refreshes the header's coin count; increasePerformanceButton redraws the performance
    /// row itself.
    /// </summary>
    private void updateCoins()
    {
        GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
    }

    /// <summary>
    /// Each item button's GameObject name must be an integer string, because int.Parse throws on
    /// anything else. For shirts, pack 2 buttons are shifted by 6, so button 3 loads and saves
    /// Shirt_9 and the saved number matches the loaded texture. With customMenuState NONE, nothing
    /// changes.
    /// </summary>
    public void ItemButtonClicked(GameObject buttonClicked)
    {
        this.buttonNumber = int.Parse(buttonClicked.name);
        if (customMenuState == customPlayerMenuState.SKIN_MENU)
        {
            this.playerSkin.mainTexture = Resources.Load("Textures/Skins/Skin_" + this.buttonNumber) as Texture2D;
            GameConstants.savePlayerSkin(this.buttonNumber);
        }
        else if (customMenuState == customPlayerMenuState.UNIFORM_MENU)
        {
            if (this.uniformPack2.activeInHierarchy)
            {
                this.playerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + (this.buttonNumber + 6)) as Texture2D;
            }
            else
            {
                this.playerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + this.buttonNumber) as Texture2D;
            }
            GameConstants.savePlayerShirt(this.uniformPack2.activeInHierarchy ? this.buttonNumber + 6 : this.buttonNumber);
        }
        else if (customMenuState == customPlayerMenuState.SHOES_MENU)
        {
            this.playerShoes.mainTexture = Resources.Load("Textures/Shoes/Shoe_" + this.buttonNumber) as Texture2D;
            GameConstants.savePlayerShoes(this.buttonNumber);
        }
    }

    /// <summary>
    /// Each edit button sets the static mode that ItemButtonClicked reads and shows the edit widget
    /// with only its matching panel.
    /// </summary>
    public void skinButtonClicked()
    {
        customMenuState = customPlayerMenuState.SKIN_MENU;
        this.mainWidget.SetActive(false);
        this.editWidget.SetActive(true);
        this.skinWidget.SetActive(true);
        this.uniformWidget.SetActive(false);
        this.shoesWidget.SetActive(false);
    }

    public void shoesButtonClicked()
    {
        customMenuState = customPlayerMenuState.SHOES_MENU;
        this.mainWidget.SetActive(false);
        this.editWidget.SetActive(true);
        this.skinWidget.SetActive(false);
        this.uniformWidget.SetActive(false);
        this.shoesWidget.SetActive(true);
    }

    public void uniformButtonClicked()
    {
        customMenuState = customPlayerMenuState.UNIFORM_MENU;
        this.mainWidget.SetActive(false);
        this.editWidget.SetActive(true);
        this.skinWidget.SetActive(false);
        this.uniformWidget.SetActive(true);
        this.shoesWidget.SetActive(false);
    }

    /// <summary>
    /// Clears the edit mode and returns to the main widget with every edit panel hidden.
    /// </summary>
    public void okButtonClicked()
    {
        customMenuState = customPlayerMenuState.NONE;
        this.mainWidget.SetActive(true);
        this.editWidget.SetActive(false);
        this.skinWidget.SetActive(false);
        this.uniformWidget.SetActive(false);
        this.shoesWidget.SetActive(false);
    }

    /// <summary>
    /// Unlike the gym menu, this menu destroys itself after opening team selection.
    /// </summary>
    public void teamSelectionButtonClicked()
    {
        UnityEngine.Object.Instantiate(Resources.Load("Menus/RegionTeamSelectionMenu"));
        UnityEngine.Object.Destroy(this.transform.root.gameObject);
    }

    /// <summary>
    /// Calls ControllerScript.playedFirstTime and refreshes the header coins before leaving. An
    /// open edit widget only returns to the main widget and leaves customMenuState as it was.
    /// Otherwise the checks run in order, so a versus substate wins over any game mode. Versus and
    /// quick match load the main menu scene in versus state, tournament recreates the main menu
    /// prefab in this scene, training loads the training scene, and anything else loads the main
    /// menu scene.
    /// </summary>
    public void backButtonClicked()
    {
        ControllerScript.playedFirstTime();
        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }
        if (this.editWidget.activeInHierarchy)
        {
            this.editWidget.SetActive(false);
            this.mainWidget.SetActive(true);
            return;
        }
        if (MenuManager.subState == MenuManager.SubMenuState.VERSUS)
        {
            MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
            ControllerScript.LoadMainMenuScene();
            return;
        }
        if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
        {
            MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
            ControllerScript.LoadMainMenuScene();
            return;
        }
        if (GameModeManager.mode == GameModeManager.GameMode.TOURNAMENT)
        {
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            UnityEngine.Object.Instantiate(Resources.Load("Menus/MainMenu"));
            UnityEngine.Object.Destroy(this.transform.root.gameObject);
            return;
        }
        if (GameModeManager.mode == GameModeManager.GameMode.TRAINING)
        {
            ControllerScript.LoadTrainingScene();
            return;
        }
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        ControllerScript.LoadMainMenuScene();
    }

    /// <summary>
    /// Toggles which of the two uniform packs is visible; ItemButtonClicked checks uniformPack2 to
    /// decide whether to add the +6 offset.
    /// </summary>
    public void uniformPackButton()
    {
        if (!this.uniformPack2.activeInHierarchy)
        {
            this.uniformPack2.SetActive(true);
            this.uniformPack1.SetActive(false);
        }
        else
        {
            this.uniformPack1.SetActive(true);
            this.uniformPack2.SetActive(false);
        }
    }
}

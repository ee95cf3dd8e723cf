/*
 * Drives the player gym screen, where coins buy +10 steps of three stats that are held in
 * GameConstants and capped at 90. Starter reads the saved stats and the selected team into the
 * labels, fill bars and price labels. Each successful purchase ends in updateCoins, which
 * refreshes the header and reruns Starter, so all three rows are redrawn together. A failed
 * purchase records the coin shortfall and opens the insufficient-coins dialog instead. The screen
 * also cycles a shirt texture on a shared material through indices 0 to maxSize and saves the
 * choice, and the back button picks where to return based on the menu substate and the current
 * scene.
 */
using System;
using UnityEngine;

public class PlayerGymMenuScript : MonoBehaviour
{
    public UILabel playerName;

    public UISprite playerNationality;

    public UILabel totalCoins;

    public UILabel buyStaminaLabel;

    public UILabel buyStrengthLabel;

    public UILabel buyKickLabel;

    public UILabel player_current_strengthValue;

    public UILabel player_current_staminaValue;

    public UILabel player_current_kickValue;

    public UISprite speedFore;

    public UISprite powerFore;

    public UISprite attackFore;

    /// <summary>
    /// Coins still missing for the last failed purchase, handed to GameConstants.neededCoins by
    /// insufficientAmountPopUp; for a 500-coin level with 320 coins held it is 180.
    /// </summary>
    private int difference;

    /// <summary>
    /// Current shirt index, kept within 0 to maxSize inclusive by colorUp and colorDown, and
    /// reloaded from the saved uniform number each time Starter runs.
    /// </summary>
    private int colorType = 1;

    public Material playerMat;

    public Material opponentMat;

    /// <summary>
    /// Highest shirt index. The range is inclusive, so the default 12 gives 13 choices, and
    /// changePlayerTexture needs Uniforms/Shirt_0 through Shirt_12 to load.
    /// </summary>
    public int maxSize = 12;

    private void Awake()
    {
        // The ad controller is told to switch to its paused state only when a UI-tagged object is
        // present; without one, the menu still sets itself up.
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnPause;
            ui.GetComponent<AdController>().ChangeState();
        }
        this.Starter();
    }

    /// <summary>
    /// Rebuilds the whole screen from stored values, so it can be rerun after any change; it runs
    /// from Awake and again after each purchase through updateCoins.
    /// </summary>
    private void Starter()
    {
        GameConstants.loadAllPlayerGymValues();
        MenuManager.state = MenuManager.MenuState.PLAYER_GYM_MENU;
        GameConstants.loadMySelectedTeam();
        this.playerName.text = string.Empty + ControllerScript.team1Name;
        this.playerNationality.spriteName = ControllerScript.team1Name;
        // Speed is shown in the stamina row with speedFore, attack in the strength row with
        // attackFore, and kick with powerFore; the row names differ from the stat names.
        this.player_current_staminaValue.text = string.Empty + GameConstants.PLAYER_SPEED_VALUE;
        // Below the 90 cap, the bar previews the next level and the price label shows its cost: at
        // 40 the fill is 0.5 and the price comes from playerGymUpgradeLevel[5]. At 90 there is no
        // next level, so the buy button's parent is hidden instead.
        if (GameConstants.PLAYER_SPEED_VALUE != 90f)
        {
            this.speedFore.fillAmount = GameConstants.PLAYER_SPEED_VALUE / 100f + 0.1f;
            this.buyStaminaLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)GameConstants.PLAYER_SPEED_VALUE / 10 + 1];
        }
        else
        {
            this.buyStaminaLabel.gameObject.transform.parent.gameObject.SetActive(false);
        }
        this.player_current_strengthValue.text = string.Empty + GameConstants.PLAYER_ATTACK_VALUE;
        if (GameConstants.PLAYER_ATTACK_VALUE != 90f)
        {
            this.attackFore.fillAmount = GameConstants.PLAYER_ATTACK_VALUE / 100f + 0.1f;
            this.buyStrengthLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10f) + 1];
        }
        else
        {
            this.buyStrengthLabel.gameObject.transform.parent.gameObject.SetActive(false);
        }
        this.player_current_kickValue.text = string.Empty + GameConstants.PLAYER_KICK_VALUE;
        if (GameConstants.PLAYER_KICK_VALUE != 90f)
        {
            this.powerFore.fillAmount = GameConstants.PLAYER_KICK_VALUE / 100f + 0.1f;
            this.buyKickLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)GameConstants.PLAYER_KICK_VALUE / 10 + 1];
        }
        else
        {
            this.buyKickLabel.gameObject.transform.parent.gameObject.SetActive(false);
        }
        // The saved uniform number replaces colorType here; this matches the on-screen pick
        // because changePlayerTexture saves each pick as it is made.
        this.colorType = GameConstants.getUniformNumber();
        this.changePlayerTexture();
    }

    private void Update()
    {
        // Keeps the flag and name in step with ControllerScript.team1Name when it changes while
        // this menu is open; comparing first avoids resetting the sprite every frame.
        if (this.playerNationality.spriteName != ControllerScript.team1Name)
        {
            this.playerNationality.spriteName = ControllerScript.team1Name;
            this.playerName.text = string.Empty + ControllerScript.team1Name;
        }
    }

    /// <summary>
    /// Buys one speed level priced by the next level's index, so going from 40 to 50 costs
    /// playerGymUpgradeLevel[5]. The cap test comes first, so at 90 the purchase branch never runs.
    /// </summary>
    public void increaseStaminaButton()
    {
        if (GameConstants.PLAYER_SPEED_VALUE < 90f && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10f) + 1])
        {
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10f) + 1]);
            GameConstants.PLAYER_SPEED_VALUE += 10f;
            // Reaching 90 hides the buy button at once, and Starter, reached through updateCoins,
            // leaves it hidden.
            if (GameConstants.PLAYER_SPEED_VALUE >= 90f)
            {
                this.buyStaminaLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            // The value label pops from zero scale and is scaled back to full size after a short
            // delay; ignoretimescale keeps the tween running if the time scale is zero.
            iTween.ScaleFrom(this.player_current_staminaValue.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(this.player_current_staminaValue.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.4f));
            this.player_current_staminaValue.text = string.Empty + GameConstants.PLAYER_SPEED_VALUE;
            // Starter, reached through updateCoins, overwrites this fill with the +0.1 preview
            // unless the stat has just reached 90, in which case the bar stays at 0.9.
            this.speedFore.fillAmount = GameConstants.PLAYER_SPEED_VALUE / 100f;
            // This runs before updateCoins because Starter begins by reloading all gym values with
            // loadAllPlayerGymValues.
            GameConstants.setSpeed();
            this.updateCoins();
        }
        else
        {
            // The shortfall is measured against the price of the next level, the same index the
            // purchase test used.
            this.difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10f) + 1] - GameConstants.getCoins();
            this.insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Same purchase flow as increaseStaminaButton, applied to the attack stat; its ScaleTo delay
    /// is 0.3 seconds rather than 0.4.
    /// </summary>
    public void increaseStrengthButton()
    {
        if (GameConstants.PLAYER_ATTACK_VALUE < 90f && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10f) + 1])
        {
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10f) + 1]);
            GameConstants.PLAYER_ATTACK_VALUE += 10f;
            if (GameConstants.PLAYER_ATTACK_VALUE >= 90f)
            {
                this.buyStrengthLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            iTween.ScaleFrom(this.player_current_strengthValue.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(this.player_current_strengthValue.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.3f));
            this.player_current_strengthValue.text = string.Empty + GameConstants.PLAYER_ATTACK_VALUE;
            this.attackFore.fillAmount = GameConstants.PLAYER_ATTACK_VALUE / 100f;
            GameConstants.setAttack();
            this.updateCoins();
        }
        else
        {
            this.difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10f) + 1] - GameConstants.getCoins();
            this.insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Hands the shortfall to GameConstants, subscribes to the dialog's static confirm event and
    /// spawns the dialog prefab; the static description and close-button flag are set before
    /// Instantiate so they are in place when the dialog is created.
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
    /// Unsubscribes itself, so each confirm removes the one subscription added by the popup that
    /// showed it.
    /// </summary>
    private void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= this.AlertDialogConfirmButtonClicked;
    }

    /// <summary>
    /// Refreshes the header's coin display, then reruns Starter so every stat row, price and the
    /// shirt texture match the new totals.
    /// </summary>
    private void updateCoins()
    {
        GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        this.Starter();
    }

    /// <summary>
    /// The return path is checked in this order: in a versus flow the enemy-selection menu is
    /// re-enabled; inside the Boxing_Match scene the gym is simply closed; otherwise the main menu
    /// prefab is created. Each case destroys this menu's root object.
    /// </summary>
    public void BackButtonClicked()
    {
        if (MenuManager.subState == MenuManager.SubMenuState.VERSUS)
        {
            SelectEnemyPlayerScript.enableMenu();
            UnityEngine.Object.Destroy(this.transform.root.gameObject);
            return;
        }
        if (Application.loadedLevelName.Equals("Boxing_Match"))
        {
            UnityEngine.Object.Destroy(this.transform.root.gameObject);
            return;
        }
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        UnityEngine.Object.Instantiate(Resources.Load("Menus/MainMenu"));
        UnityEngine.Object.Destroy(this.transform.root.gameObject);
    }

    /// <summary>
    /// Kick version of the purchase flow, updating powerFore and calling setKick before the
    /// refresh.
    /// </summary>
    public void increaseKickButton()
    {
        if (GameConstants.PLAYER_KICK_VALUE < 90f && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10f) + 1])
        {
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10f) + 1]);
            GameConstants.PLAYER_KICK_VALUE += 10f;
            if (GameConstants.PLAYER_KICK_VALUE >= 90f)
            {
                this.buyKickLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            iTween.ScaleFrom(this.player_current_kickValue.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(this.player_current_kickValue.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.4f));
            this.player_current_kickValue.text = string.Empty + GameConstants.PLAYER_KICK_VALUE;
            this.powerFore.fillAmount = GameConstants.PLAYER_KICK_VALUE / 100f;
            GameConstants.setKick();
            this.updateCoins();
        }
        else
        {
            this.difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10f) + 1] - GameConstants.getCoins();
            this.insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Steps forward through shirt indices and wraps past maxSize to 0: with maxSize 12, 11 goes to
    /// 12 and 12 goes to 0.
    /// </summary>
    public void colorUp()
    {
        if (this.colorType < this.maxSize)
        {
            this.colorType++;
        }
        else
        {
            this.colorType = 0;
        }
        this.changePlayerTexture();
    }

    /// <summary>
    /// Steps backward and wraps below 0 to maxSize, so with the default 0 goes to 12.
    /// </summary>
    public void colorDown()
    {
        if (this.colorType > 0)
        {
            this.colorType--;
        }
        else
        {
            this.colorType = this.maxSize;
        }
        this.changePlayerTexture();
    }

    /// <summary>
    /// Loads the shirt texture for colorType, assigns a new instance of it to the shared player
    /// material, and saves the index so Starter restores it next time.
    /// </summary>
    private void changePlayerTexture()
    {
        this.playerMat.mainTexture = UnityEngine.Object.Instantiate(Resources.Load("Uniforms/Shirt_" + this.colorType)) as Texture2D;
        GameConstants.setUniformNumber(this.colorType);
    }

    /// <summary>
    /// Opens the team selection menu on top; this gym menu stays alive, and Update picks up any new
    /// team name.
    /// </summary>
    public void teamSelectionButtonClicked()
    {
        UnityEngine.Object.Instantiate(Resources.Load("Menus/RegionTeamSelectionMenu"));
    }
}

/*
 * Runs the versus screen: it picks an opponent index, playerNum, according to
 * GameModeManager.mode, shows both teams' names, flags, rank and skill bars, and lets the player
 * change opponent, region and match time before starting. Awake routes to Awaker, whose mode
 * branches each end in InstantiateEnemy, which refreshes the opponent side from playerNum. Choices
 * leave the screen through statics: ControllerScript.team2 and team2Name hold the opponent,
 * GameConstants.selectedContinent holds the region, and the game time factor goes through
 * ControllerScript. The static versusMenu keeps this screen's root so the gym menu can hide it and
 * enableMenu can show it again.
 */
using UnityEngine;

public class SelectEnemyPlayerScript: MonoBehaviour
{
	public UILabel team1Name,team2Name,currentRegion;

	public GameObject buyButtonWidget;
	public UILabel playerPriceLabel;
	public UISprite team1Flag,team2Flag,regionSprite,ownRegionSprite;
	/// <summary>
	/// regionTeamLimit is set by checkRegionLimit. opponentTeamNumber is the index within that
	/// region's team list, which ChangeTeamUp and ChangeTeamDown cycle.
	/// </summary>
	int regionTeamLimit,opponentTeamNumber;
    public UILabel RankLabel;
	public static GameObject versusMenu;
	private int playerPrice;
	public GameObject nextButton,PlayerChangeButtons,pointer;

    public UISlider ownTeamSkills,opponentTeamSkills;
	public UILabel ownSkillsLabel,opponentSkillsLabel,timeLabel;

    /// <summary>
    /// playerNum is the shown opponent's index, and the up/down buttons keep it in 1..8. region
    /// counts 1..6 for changeRegion and starts at 1, which is America.
    /// </summary>
    int playerNum=8,region=1;
    void OnEnable()
    {
        
    }

    void Awake()
    {

        Awaker();
        
    }

    void Awaker()
    {
        PlayerChangeButtons.SetActive(false);
        versusMenu = transform.root.gameObject;
        GameConstants.loadMySelectedTeam();
        buyButtonWidget.SetActive(false);
        MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
        regionSprite.spriteName = GameConstants.selectedContinent;
		ownRegionSprite.spriteName=""+ControllerScript.myRegion;
        

        if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
        {
            currentRegion.text = "" + GameConstants.selectedContinent;
            PlayerChangeButtons.SetActive(true);
            // Random.Range with ints excludes the upper bound, so this yields 1 to 4.
            playerNum = Random.Range(1, 5);
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            RankLabel.text = "" + playerNum;
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {
            // World map stores the opponent one above the index used here, so a team2 of 5 gives
            // playerNum 4.
            playerNum = ControllerScript.team2 - 1;
            Debug.Log(playerNum);
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);
            RankLabel.text = "" + playerNum;
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
        {
            team2Name.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
            // Sudden death, world cup and league use team2 as stored, without the world map's
            // shift of one.
            playerNum = ControllerScript.team2;
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);

            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP)
        {
            team2Name.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
            playerNum = ControllerScript.team2;
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);

            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
        {
            Debug.Log(" controller scipt team 2 is.  " + ControllerScript.team2);

            team2Name.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
            playerNum = ControllerScript.team2;
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.MAP)
        {
            // Levels above 11 wrap with %12, so the flag, the name and the stored opponent agree.
            playerNum = GameConstants.MapLevelNo % 12;
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            RankLabel.text = "" + playerNum;
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE)
        {
            playerNum = Random.Range(1, 5);
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            RankLabel.text = "" + playerNum;
            InstantiateEnemy();
        }

        // loaded selected team
        GameConstants.loadMySelectedTeam();

        team1Name.text = ControllerScript.team1Name;
        team1Flag.spriteName = ControllerScript.team1Name;

        // Shows the factor that increaseTime and decreaseTime later parse back from this label.
        timeLabel.text = ControllerScript.getGamePlayTimeFactor().ToString();

        // Recomputed from the final playerNum, so the stored name matches whichever branch ran. If
        // no branch matched, it uses the field default of 8.
        ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);

    }
    /// <summary>
    /// Refreshes the opponent side from playerNum and stores the name in team2Name. It commits
    /// playerNum to team2 only in quick match and daily challenge.
    /// </summary>
    void InstantiateEnemy()
    {
        if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
        {
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH || GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE)
        {
            ControllerScript.team2 = playerNum;
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
        }

        // The team labelled URU always shows rank 9; every other team shows playerNum.
        if (team2Name.text == "URU")
        {
            RankLabel.text = "9";
        }
        else
        {
            RankLabel.text = "" + playerNum;
        }
        // calling function to set performance of player as value.
        GameConstants.getPerformance();
       // The slider value is a 0..1 fraction, so 0.75 shows as 75% after multiplying by 100 and
       // rounding with f0.
       ownTeamSkills.value=GameConstants.PLAYER_PERFORMANCE_VALUE;
        ownSkillsLabel.text = (ownTeamSkills.value*100).ToString("f0")+"%";

        // The pointer hint appears only while own skill is at most 0.6 and isClickedFirstTime is
        // false. The next button is shown on both paths.
        if (ownTeamSkills.value <= 0.6f && !ControllerScript.isClickedFirstTime())
        {
            pointer.SetActive(true);
			nextButton.SetActive (true);
        }
        else
        {
            pointer.SetActive(false);
			nextButton.SetActive (true);
         
        }


        ControllerScript.getTeamNameInt(playerNum);
        // Averages the three enemy values, scaling them from 0..100 to 0..1. For example, 60, 70
        // and 80 give 210 / 100 / 3 = 0.7, shown as 70%.
        opponentTeamSkills.value = (GameConstants.ENEMY_DEFENCE_VALUE + GameConstants.ENEMY_SPEED_VALUE + GameConstants.ENEMY_ATTACK_VALUE) / 100f / 3f;
		opponentSkillsLabel.text = (opponentTeamSkills.value*100).ToString("f0")+"%";

        ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);

        // When FlagScript.share is null, the flag refresh is skipped.
        if (FlagScript.share != null)
        {
            FlagScript.share.updateFlags();
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }
	

    // Update is called once per frame
    void Update()
    {

    }


    //sent from button
    public void buttonUpClicked()
    {
        // Counts down from 8 to 1 and wraps from 1 to 8. The wrap branch updates the price before
        // refreshing the screen, the other branch after; both use the new playerNum.
        if (playerNum > 1)
        {
            playerNum --;
            InstantiateEnemy();
            updateEnemyPrice();
            updateLanguage();
        }
        else
        {
            playerNum =8;
            updateEnemyPrice();
            InstantiateEnemy();
            updateLanguage();
        }
        // Opponent 8 never offers the buy widget; the others offer it while their "Opponent_N"
        // item is still locked.
        if (playerNum != 8)
        {
            if (GameConstants.isItemUnlocked("Opponent_" + playerNum))
            {
                buyButtonWidget.SetActive(false);
            }
            else
            {
                buyButtonWidget.SetActive(true);
            }
        }
        else
        {
            buyButtonWidget.SetActive(false);
        }
		
		buyButtonWidget.SetActive (false);
    }
    public void buttonDownClicked()
    {
        // Mirror of buttonUpClicked: counts up from 1 to 8 and wraps from 8 to 1.
        if (playerNum < 8)
        {
           playerNum ++;
            InstantiateEnemy();
            updateEnemyPrice();
            updateLanguage();
        }
       else
       {
        	playerNum=1;
         updateEnemyPrice();
           InstantiateEnemy();
           updateLanguage();
       }
        if (playerNum != 8)
        {
            if (GameConstants.isItemUnlocked("Opponent_" + playerNum))
            {
                buyButtonWidget.SetActive(false);
            }
            else
            {
                buyButtonWidget.SetActive(true);
            }
        }
        else
        {
            buyButtonWidget.SetActive(false);
        }
		
		buyButtonWidget.SetActive (false);
    }


    /// <summary>
    /// Commits the shown opponent to team2 and refreshes the name and flag, without touching skills
    /// or price.
    /// </summary>
    public void updateTeam()
    {
        ControllerScript.team2 = playerNum;
        team2Name.text = ControllerScript.getTeamNameInt(playerNum);
        team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
    }

    public void startMatchButtonClicked()
    {
        // playerNum is written to team2 before the name list menu loads, then this whole screen is
        // destroyed.
        ControllerScript.team2 = playerNum;
        GameObject.Instantiate(Resources.Load("SubMenus/PlayerNameListMenu"));
        GameObject.Destroy(transform.root.gameObject);
    }
    public void backButtonClicked()
    {
        // Each mode returns to its own menu: quick match and daily challenge go to the main menu,
        // while world map and map share one menu. The root is destroyed on every path, even for a
        // mode with no branch here.
        if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH || GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE)
        {
            GameObject.Instantiate(Resources.Load("Menus/MainMenu"));
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
        {
            GameObject.Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {

            GameObject.Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
        {

            GameObject.Instantiate(Resources.Load("Menus/LeaguaeLevelsMenu"));
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP)
        {

            GameObject.Instantiate(Resources.Load("Menus/wcGroupStage"));
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.MAP)
        {

            GameObject.Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }

        GameObject.Destroy(transform.root.gameObject);
    }
    public void buyButtonClicked()
    {
        // Buys the shown opponent when the coins cover playerPrice, which updateEnemyPrice last
        // set.
        if (GameConstants.getCoins() >= playerPrice)
        {
            GameConstants.updateCoins(GameConstants.getCoins() - playerPrice);
            // Refreshes the coin display on the object tagged "Header".
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            GameConstants.unlockItem("Opponent_"  + playerNum);
            buyButtonWidget.SetActive(false);
        }
        else
        {
            // Works out the shortfall for the dialog: a price of 150 with 100 coins gives 50.
            GameConstants.neededCoins = playerPrice - GameConstants.getCoins();
            // A subscription is added on each failed purchase, and AlertDialogConfirmButtonClicked
            // removes it on confirm, so each subscription serves one confirm.
            InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
            InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
            AlertDialogManager.enableCloseButton = true;
            GameObject.Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
        }

    }
    void AlertDialogConfirmButtonClicked()
    {
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }
    void updateEnemyPrice()
    {
        // Indexes a 10-entry table by playerNum. From the up/down buttons the index is 1..8; for
        // example, 1 costs 400 and 8 costs 50.
        playerPrice = itemsPriceMenu.unlockEnemyPrice[playerNum];
        playerPriceLabel.text = "" + playerPrice;
    }

    void updateLanguage()
    {
        // The displayed name becomes the localisation key, and reloading the current language
        // makes UILocalize look it up again.
        team2Name.GetComponent<UILocalize>().key = team2Name.text;
        Localization.LoadAndSelect(Localization.language);
    }


    public void increaseTime()
    {
        // The label must hold a whole number or int.Parse throws. Values cycle through 1..6, so 6
        // becomes 1.
        int time = int.Parse(timeLabel.text);
        if (time < 6)
        {
            time += 1;
        }
        else
        {
            time = 1;
        }
        ControllerScript.setGamePlayTimeFactor(time);
        timeLabel.text = "" + time;
    }

    public void decreaseTime()
    {
        // Counts down over the same 1..6 range, with 1 wrapping to 6.
        int time = int.Parse(timeLabel.text);
        if (time > 1)
        {
            time -= 1;
        }
        else
        {
            time = 6;
        }
        ControllerScript.setGamePlayTimeFactor(time);
        timeLabel.text = "" + time;
    }



    /// <summary>
    /// Sets regionTeamLimit to the team count of the selected continent. An unmatched name keeps
    /// the previous value, which starts at 0.
    /// </summary>
    void checkRegionLimit()
    {
        if (GameConstants.selectedContinent.Equals("America"))
        {
		regionTeamLimit=ControllerScript.AmericanTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Africa"))
        {
		regionTeamLimit=ControllerScript.AfricanTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Asia"))
        {
		regionTeamLimit=ControllerScript.AsianTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Oceania"))
        {
		regionTeamLimit=ControllerScript.OceanicTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Europe"))
        {
		regionTeamLimit=ControllerScript.EuropianTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("League"))
        {
		regionTeamLimit=ControllerScript.LeagueTeams.Length;
        }

    }



    public void ChangeTeamUp()
    {
        checkRegionLimit();
        // Cycles through 0..limit-1: with 5 teams, 4 wraps to 0. With a limit of 0 the test fails
        // and the index stays at 0.
        if (opponentTeamNumber < regionTeamLimit-1)
        {
            opponentTeamNumber++;
        }
        else
        {
            opponentTeamNumber = 0;
        }
        playerNum = opponentTeamNumber;
        InstantiateEnemy();
    }

    public void ChangeTeamDown()
    {
        checkRegionLimit();
        // Lowest index reached going down is 0; from 0 it wraps to the last index.
        if (opponentTeamNumber > 0)
        {
            opponentTeamNumber--;
        }
        else
        {
		opponentTeamNumber=regionTeamLimit-1;
        }
		playerNum = opponentTeamNumber;
        InstantiateEnemy();
    }

    public void changeRegion()
    {
        // region advances before it is used, so the first call from the default 1 selects Africa;
        // 6 wraps to 1, America.
        if (region < 6)
        {
            region++;
        }
        else
        {
            region = 1;
        }
        switch (region)
        {
            case 1: GameConstants.selectedContinent = "America";
                break;
            case 2: GameConstants.selectedContinent = "Africa";
                break;
            case 3: GameConstants.selectedContinent = "Asia";
                break;
            case 4: GameConstants.selectedContinent = "Oceania";
                break;
            case 5: GameConstants.selectedContinent = "Europe";
                break;
            case 6: GameConstants.selectedContinent = "League";
                break;
        }
        // A region change restarts the opponent at index 1, not 0.
        opponentTeamNumber = 1;
        playerNum = opponentTeamNumber;
        regionSprite.spriteName = GameConstants.selectedContinent;
        currentRegion.text = "" + GameConstants.selectedContinent;
        InstantiateEnemy();


    }
    public void openPlayerSubstitutionMenu()
    {
        // Marks the first click through ControllerScript; InstantiateEnemy reads
        // isClickedFirstTime when deciding whether to show the pointer.
        ControllerScript.clickedFirstTime();
        GameConstants.managerAdvice = "Make a line-up of best capable player for playing XI";
        MenuManager.subState = MenuManager.SubMenuState.VERSUS;
        GameObject.Instantiate(Resources.Load("Menus/PlayerGymMenu"));
        // The screen is hidden, not destroyed, so enableMenu can bring it back.
        versusMenu.SetActive(false);
    }

    public static void enableMenu()
    {
        // Unity's object test is false when versusMenu is unset or destroyed, so a call with no
        // live screen does nothing.
        if (versusMenu)
        {
            versusMenu.SetActive(true);
        }
    }




}

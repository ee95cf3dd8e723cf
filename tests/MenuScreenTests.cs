/*
 * Checks the gym, versus, world-map, customization and header screens by pressing their buttons in
 * sequence and reading coins, PlayerPrefs and menu state after each press. The static helpers
 * build each screen with the statics it reads at start already set. Gym and Map add a header so
 * that coin labels can be checked, Versus sets the mode and opponent before instantiating its
 * prefab, and Map passes back the ad recorder through an out parameter. Purchases follow one
 * pattern across screens: when affordable, the price is deducted and the header refreshed;
 * otherwise a shortfall dialog shows the price minus the current balance.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Mode = GameModeManager.GameMode;
using State = MenuManager.MenuState;
using Sub = MenuManager.SubMenuState;

public class MenuScreenTests : MenuTest
{
    static PlayerGymMenuScript Gym()
    {
        Scenes.Header();
        return Wake<PlayerGymMenuScript>(Scenes.GymMenu());
    }

    static SelectEnemyPlayerScript Versus(Mode mode, int team2 = 0)
    {
        GameModeManager.mode = mode;
        // The chained assignment gives the opponent index and the map level the same number.
        ControllerScript.team2 = GameConstants.MapLevelNo = team2;
        return Open<SelectEnemyPlayerScript>("SubMenus/VersusMenu3d");
    }

    // Presses at least once, so the price is set.
    static void CycleTo(SelectEnemyPlayerScript versus, int n)
    {
        // Pressing down at least once sets the displayed price even when rank n is already shown.
        // The nine-press cap stops the loop if n is never reached.
        for (int i = 0; i < 9 && (i == 0 || ControllerScript.team2 != n); i++) versus.buttonDownClicked();
    }

    static WorldMapMenuListener Map(out AdController ads)
    {
        Scenes.Header();
        ads = Scenes.UI();
        return Wake<WorldMapMenuListener>(Scenes.WorldMapMenu());
    }

    /// <summary>
    /// Each lock is a child of its continent button, so its parent is the object SelectContinent
    /// expects.
    /// </summary>
    static GameObject Continent(WorldMapMenuListener map, int i) { return map.continentLocks[i].transform.parent.gameObject; }

    /// <summary>
    /// Take(8) caps the check at eight objects, so all five continent locks are included.
    /// </summary>
    static bool[] Shown(GameObject[] objects) { return objects.Take(8).Select(o => o.activeSelf).ToArray(); }

    static playerCustomizationSelectionmenu Custom()
    {
        return Wake<playerCustomizationSelectionmenu>(Scenes.CustomizationMenu());
    }

    static HeaderMenuListener Header() { return Wake<HeaderMenuListener>(Scenes.Header().gameObject); }

    [Fact]
    public void GymBuysStepsToNinetyAtTheLevelsPriceElseOpensTheShortfall()
    {
        GameConstants.updateCoins(1000);
        var gym = Gym();
        // The first upgrade of each stat costs 80.
        Equal("80", gym.buyKickLabel.text);
        // Stamina is raised five times at rising prices of 80, 100, 150, 200 and 300, reaching 90.
        // Strength and kick are raised once each at 80, reaching 50.
        for (int i = 0; i < 5; i++) gym.increaseStaminaButton();
        gym.increaseStrengthButton();
        gym.increaseKickButton();
        // The trace is 1000 − 80 − 100 − 150 − 200 − 300 − 80 − 80 = 10, which the header label
        // mirrors.
        Equal(1000 - 80 - 100 - 150 - 200 - 300 - 80 - 80, Coins());
        Equal("10", Find<HeaderMenuListener>().coinsLabel.text);
        Equal(new[] { 90f, 50f, 50f }, new[] { "speed", "attack", "kick" }.Select(k => PlayerPrefs.GetFloat(k)));
        Equal(new[] { "90", "50", "100" }, new[] { gym.player_current_staminaValue, gym.player_current_strengthValue, gym.buyKickLabel }.Select(l => l.text));
        // At 90, the stamina buy button is hidden, so no further stamina upgrade is offered.
        False(gym.buyStaminaLabel.transform.parent.gameObject.activeSelf);
        // The next kick upgrade costs 100, but only 10 coins remain, so the shortfall dialog shows
        // 90 and the kick value stays at 50.
        gym.increaseKickButton();
        Equal("90", Needed());
        Equal(50f, GameConstants.PLAYER_KICK_VALUE);
    }

    [Fact]
    public void GymColourWrapsZeroToTwelveAndBackOpensTheMainMenu()
    {
        var gym = Gym();
        // Colours wrap over 0 to 12. One up from the start shows Shirt_2, three downs go 2 → 1 → 0
        // → 12, and one up from 12 returns to 0, which is saved as the uniform number.
        gym.colorUp();
        Equal("Shirt_2(Clone)", gym.playerMat.mainTexture.name);
        for (int i = 0; i < 3; i++) gym.colorDown();
        Equal("Shirt_12(Clone)", gym.playerMat.mainTexture.name);
        gym.colorUp();
        Equal("Shirt_0(Clone)", gym.playerMat.mainTexture.name);
        Equal(0, GameConstants.getUniformNumber());
        // Back sets the main-menu state and opens the MainMenu prefab, and the gym is gone after
        // the step.
        gym.BackButtonClicked();
        Host.Step();
        Equal(State.MAIN_MENU, MenuManager.state);
        True(Opened("MainMenu") && gym == null);
    }

    [Theory]
    [InlineData(Mode.QUICK_MATCH, 0, null, "MainMenu")]
    [InlineData(Mode.DAILY_CHALLENGE, 0, null, "MainMenu")]
    [InlineData(Mode.WORLDMAP, 4, "COL", "WorldMapMenu")]
    [InlineData(Mode.SUDDEN_DEATH, 5, "MEX", "SuddenDeathTournament")]
    [InlineData(Mode.WORLDCUP, 6, "USA", "wcGroupStage")]
    [InlineData(Mode.LEAGUE, 3, "ITA", "LeaguaeLevelsMenu")]
    [InlineData(Mode.MAP, 7, "PER", "WorldMapMenu")]
    [InlineData(Mode.MAP, 12, "BRA", "WorldMapMenu")]
    public void VersusShowsEachModesOpponentAndSkillsAndBackOpensItsMenu(Mode mode, int number, string opponent, string back)
    {
        var versus = Versus(mode, number);
        // Back opens a different menu for each mode, matching the last column of the data rows.
        versus.backButtonClicked();
        True(Opened(back));
        // Quick match and daily challenge ignore the given number and pick a random opponent at
        // index 1 to 4 of AmericanTeams.
        if (opponent == null)
        {
            InRange(ControllerScript.team2, 1, 4);
            opponent = ControllerScript.AmericanTeams[ControllerScript.team2];
        }
        // League opponents are looked up in LeagueTeams and the rest in AmericanTeams. The
        // opponent's skill rises by 5 per index, e.g. a team at index 2 shows 50%, while the
        // player's skill stays at 40%.
        int index = Array.IndexOf(mode == Mode.LEAGUE ? ControllerScript.LeagueTeams : ControllerScript.AmericanTeams, opponent);
        Equal(opponent, ControllerScript.team2Name);
        Equal(opponent, versus.team2Name.text);
        Equal("40%", versus.ownSkillsLabel.text);
        Equal(40 + 5 * index + "%", versus.opponentSkillsLabel.text);
    }

    [Fact]
    public void VersusTimeWrapsAndTeamsAndRegionsCycle()
    {
        var versus = Versus(Mode.QUICK_MATCH);
        // Match time starts at 2, and four increases reach 6. One more wraps to 1, and a decrease
        // from 1 wraps back to 6.
        Equal("2", versus.timeLabel.text);
        for (int i = 0; i < 4; i++) versus.increaseTime();
        Equal("6", versus.timeLabel.text);
        versus.increaseTime();
        Equal(1, ControllerScript.getGamePlayTimeFactor());
        versus.decreaseTime();
        Equal(6, ControllerScript.getGamePlayTimeFactor());
        // One step up moves to index 1 and shows 45%. Eight steps in all bring the list back round
        // to BRA, and two steps down from BRA wrap round to USA.
        versus.ChangeTeamUp();
        Equal("45%", versus.opponentSkillsLabel.text);
        for (int i = 0; i < 7; i++) versus.ChangeTeamUp();
        Equal("BRA", versus.team2Name.text);
        versus.ChangeTeamDown();
        versus.ChangeTeamDown();
        Equal("USA", versus.team2Name.text);
        string[] regions = { "Africa", "Asia", "Oceania", "Europe", "League", "America" };
        string[] second = { "CMR", "KOR", "NZL", "ESP", "ESP", "ARG" };
        for (int i = 0; i < 6; i++)
        {
            // Each region change moves to the next region in the listed order and shows that
            // region's second team. League shows ESP, as Europe does.
            versus.changeRegion();
            Equal(regions[i], GameConstants.selectedContinent);
            Equal(regions[i], versus.currentRegion.text);
            Equal(second[i], versus.team2Name.text);
            if (i != 2) continue;
            // In Oceania, five more steps up from the second team land on AUS.
            for (int j = 0; j < 5; j++) versus.ChangeTeamUp();
            Equal("AUS", versus.team2Name.text);
        }
    }

    [Fact]
    public void VersusCyclesOpponentsAndBuysOneOrOpensTheShortfall()
    {
        var header = Scenes.Header();
        var versus = Versus(Mode.QUICK_MATCH);
        // Cycling down to rank 3 shows COL. Buying it costs 200, leaving 300 of the 500 start.
        CycleTo(versus, 3);
        Equal(new[] { "3", "COL" }, new[] { versus.RankLabel.text, versus.team2Name.text });
        versus.buyButtonClicked();
        Equal(300, Coins());
        Equal("300", header.coinsLabel.text);
        True(Unlocked("Opponent_3"));
        CycleTo(versus, 1);
        // A shortfall of 100 with 300 held means rank 1 costs 400, and nothing is paid or
        // unlocked.
        versus.buyButtonClicked();
        Equal("100", Needed());
        False(Unlocked("Opponent_1"));
        Equal(300, Coins());
        // Up from rank 1 wraps round to rank 8.
        versus.buttonUpClicked();
        Equal(new[] { "8", ControllerScript.getTeamNameInt(8) }, new[] { versus.RankLabel.text, versus.team2Name.text });
    }

    [Fact]
    public void VersusGymHidesItGymBackShowsItStartOpensNameList()
    {
        var versus = Versus(Mode.WORLDMAP, 4);
        // The extra step lets the flag component start before its sprites are read.
        Host.Step();
        var flags = versus.GetComponentInChildren<FlagScript>();
        Equal(new[] { "GER", "COL" }, new[] { flags.team1Flag.spriteName, flags.team2Flag.spriteName });
        True(versus.pointer.activeSelf);
        // Opening the gym hides the versus screen without destroying it, so gym back can show it
        // again.
        versus.openPlayerSubstitutionMenu();
        var gym = Find<PlayerGymMenuScript>();
        False(versus.gameObject.activeSelf);
        gym.BackButtonClicked();
        Host.Step();
        True(versus.gameObject.activeSelf && gym == null);
        versus = Versus(Mode.WORLDMAP, 4);
        // A second versus screen in the same mode no longer shows the pointer.
        False(versus.pointer.activeSelf);
        versus.startMatchButtonClicked();
        Host.Step();
        // Starting the match changes the opponent index from 4 to 3 and opens the player name
        // list.
        Equal(3, ControllerScript.team2);
        True(Opened("PlayerNameListMenu") && versus == null);
    }

    [Fact]
    public void MapOpensAmericaAndAnOpenCountryLeadsToTheVersusScreen()
    {
        GameModeManager.mode = Mode.WORLDMAP;
        var map = Map(out _);
        // At the start, only the first continent, America, is open and highlighted, and the
        // pointer sits at its position.
        Equal(new[] { false, true, true, true, true }, Shown(map.continentLocks));
        True(Continent(map, 0).GetComponent<TweenColor>().enabled);
        Equal(new Vector3(-76, 283, 0), map.pointer.transform.localPosition);
        map.SelectContinent(Continent(map, 0));
        Equal(ControllerScript.AmericanTeams, map.regionTeams.Where(t => t.activeSelf).Select(t => t.GetComponentInChildren<UILabel>().text));
        // Only America's first country is unlocked.
        Equal(new[] { false, true, true, true, true, true, true, true }, Shown(map.teamLocks));
        map.SelectCountry(map.regionTeams[0]);
        Host.Step();
        // The opponent index and the selected country both become 1, and the versus screen shows
        // BRA.
        Equal(1, ControllerScript.team2 * GameConstants.selectedCountry);
        Equal("BRA", Find<SelectEnemyPlayerScript>().team2Name.text);
        True(map == null);
    }

    [Fact]
    public void MapHighlightAndPointerFollowTheUnlockedContinents()
    {
        // With Africa and Oceania also unlocked, only the third continent is highlighted and the
        // pointer moves to it. Unlocked continents keep their sprite enabled and locked ones do
        // not.
        foreach (string item in new[] { "Africa", "Oceania" }) GameConstants.unlockItem(item);
        var map = Map(out _);
        Equal(new[] { false, false, false, true, true }, Shown(map.continentLocks));
        Equal(new[] { false, false, true, false, false }, map.continentLocks.Select(l => l.transform.parent.GetComponent<TweenColor>().enabled));
        Equal(new[] { true, true, true, false, false }, map.continentLocks.Select(l => l.transform.parent.GetComponent<UISprite>().enabled));
        Equal(new Vector3(423, -74, 0), map.pointer.transform.localPosition);
    }

    [Fact]
    public void MapLockedCountryAsksFiftyVideoAsksAdsLockedContinentAlerts()
    {
        var map = Map(out AdController ads);
        map.SelectContinent(Continent(map, 0));
        // The third country is locked, so selecting it asks for 50 coins and does not open the
        // versus screen.
        map.SelectCountry(map.regionTeams[2]);
        Equal("50", Needed());
        True(Find<SelectEnemyPlayerScript>() == null);
        // The video button first shows an alert. The rewarded ad is requested only when its OK is
        // pressed, with the reward marked for the map level.
        map.watchVideoButton();
        Empty(ads.requests);
        Find<AlertDialogManager>().okButtonClicked();
        Host.Step();
        Equal(new[] { AdConstants.States.OnRewarded }, ads.requests);
        Equal(GameConstants.AdRewardStates.MapLevel, GameConstants.rewardCurrentState);
        map.backButtonClicked();
        All(map.regionTeams, t => False(t.activeSelf));
        // Selecting the locked second continent shows an alert whose OK makes no ad request, so
        // the request count stays at one and the continent list stays visible.
        map.SelectContinent(Continent(map, 1));
        Equal("win against all the team of current region to unlock me.", Find<AlertDialogManager>().descriptionLabel.text);
        Find<AlertDialogManager>().okButtonClicked();
        Single(ads.requests);
        True(map.continentParent.activeSelf);
        // The first back only hid the country list; the second one leaves for the main menu.
        map.backButtonClicked();
        Host.Step();
        True(Opened("MainMenu") && map == null);
    }

    [Fact]
    public void CustomTeamButtonsWrapSaveTheClubAndResetTheTournaments()
    {
        var menu = Custom();
        GameModeManager.tornamentPlayingTeams.Add("BRA");
        GameConstants.leaguaeMatchNumber = 4;
        // Up from the starting GER shows NGA, saves it as the club and clears both the knockout
        // teams and the league match number.
        menu.upTeamClicked();
        Equal(new[] { "NGA", "NGA", "NGA" }, new[] { menu.clubName.text, ControllerScript.team1Name, PlayerPrefs.GetString("clubName") });
        Equal(0, GameModeManager.tornamentPlayingTeams.Count + GameConstants.leaguaeMatchNumber);
        menu.downTeamClicked();
        // Two downs from NGA pass GER and reach ESP.
        menu.downTeamClicked();
        Equal("ESP", PlayerPrefs.GetString("clubName"));
    }

    [Fact]
    public void CustomLooksAreSetSavedAndShownAgainWhenTheMenuReopens()
    {
        var menu = Custom();
        menu.skinButtonClicked();
        menu.ItemButtonClicked(new GameObject("2"));
        menu.uniformButtonClicked();
        // The pack button toggles: two presses return to pack 1 and a third shows pack 2, where
        // item "3" gives Shirt_9.
        for (int i = 0; i < 2; i++) menu.uniformPackButton();
        True(menu.uniformPack1.activeSelf && !menu.uniformPack2.activeSelf);
        menu.uniformPackButton();
        True(menu.uniformPack2.activeSelf && !menu.uniformPack1.activeSelf);
        menu.ItemButtonClicked(new GameObject("3"));
        menu.shoesButtonClicked();
        menu.ItemButtonClicked(new GameObject("4"));
        // A second customization menu shows the same textures, so the choices are saved and read
        // back when the menu starts.
        foreach (var shown in new[] { menu, Custom() })
            Equal(new[] { "Skin_2", "Shirt_9", "Shoe_4" }, new[] { shown.playerSkin, shown.playerShirt, shown.playerShoes }.Select(m => m.mainTexture.name));
        menu.backButtonClicked();
        True(menu.mainWidget.activeSelf && !menu.editWidget.activeSelf);
        // Back from the edit view returns to the main widget without loading a level.
        Equal("", Level());
    }

    [Fact]
    public void CustomPerformanceUpgradePaysOrOpensTheShortfallDialog()
    {
        var header = Scenes.Header();
        var menu = Custom();
        // The first performance upgrade costs 80. Paying it leaves 420 and raises performance to
        // 50%, and the next upgrade costs 100.
        Equal("80", menu.buyPerformanceLabel.text);
        menu.increasePerformanceButton();
        Equal(420, Coins());
        Equal(new[] { "420", "50%", "100" }, new[] { header.coinsLabel, menu.player_current_performance, menu.buyPerformanceLabel }.Select(l => l.text));
        Equal(50f, PlayerPrefs.GetFloat("performance"));
        // The next-level bar shows 0.6, compared to three decimal places.
        Equal(0.6, menu.nextPerformance.value, 3);
        // updateCoins sets the balance and does not add to it, as the gym trace from 1000 also
        // shows. The shortfall is therefore 100 − 30 = 70, and performance stays at 50.
        GameConstants.updateCoins(30);
        menu.increasePerformanceButton();
        Equal("70", Needed());
        Equal(50f, PlayerPrefs.GetFloat("performance"));
    }

    [Theory]
    [InlineData(Mode.NONE, Sub.VERSUS, "MainMenu", State.VERSUS_MENU)]
    [InlineData(Mode.QUICK_MATCH, Sub.MAIN_MENU, "MainMenu", State.VERSUS_MENU)]
    [InlineData(Mode.TOURNAMENT, Sub.MAIN_MENU, "", State.MAIN_MENU)]
    [InlineData(Mode.TRAINING, Sub.MAIN_MENU, "Training", State.PLAYER_CUSTOM_MENU)]
    [InlineData(Mode.WORLDMAP, Sub.MAIN_MENU, "MainMenu", State.MAIN_MENU)]
    public void CustomBackGoesWhereTheSubStateAndModeSay(Mode mode, Sub sub, string level, State state)
    {
        // The data rows show that a VERSUS sub-state leads to the versus menu even with no mode,
        // and quick match leads there too. Training loads the Training level, and tournament only
        // reopens the MainMenu prefab without a level load.
        GameModeManager.mode = mode;
        MenuManager.subState = sub;
        var menu = Custom();
        menu.backButtonClicked();
        Host.Step();
        Equal(level, Level());
        Equal(state, MenuManager.state);
        // The MainMenu prefab is opened exactly when no level load is requested.
        Equal(level == "", Opened("MainMenu"));
        True(menu == null);
    }

    [Fact]
    public void HeaderShowsPlayerSavesNameReachesAdsOpensMenusOnce()
    {
        var ads = Scenes.UI();
        // The header reads the level number while waking, so the number is reset right afterwards.
        // The label shows it with a leading space.
        BridgeMapListener.currentLevelNumber = 3;
        var header = Header();
        BridgeMapListener.currentLevelNumber = 0;
        Equal(new[] { "500", "GER", "GER", " 3" }, new[] { header.coinsLabel.text, header.playerName.text, header.flag.spriteName, header.levelNumber.text });
        header.playerName.text = "Zed";
        header.UpdateMyName();
        Equal("Zed", PlayerPrefs.GetString("playerName"));
        // Pressing free coins replaces the previous reward state with Header.
        GameConstants.rewardCurrentState = GameConstants.AdRewardStates.MapLevel;
        header.freeCoinsButtonClicked();
        header.moreGamesButtonClicked();
        Equal(new[] { AdConstants.States.OnRewarded, AdConstants.States.OnMoreGames }, ads.requests);
        Equal(GameConstants.AdRewardStates.Header, GameConstants.rewardCurrentState);
        StoreMenuListener.state = StoreMenuListener.StoreMenuState.QUICK_BUY;
        // Scenes.Blank adds an object tagged MainMenu, and none is left after the presses, so
        // opening these menus removes it.
        Scenes.Blank("MainMenu", "MainMenu");
        // Each button is pressed twice, yet only one store, one settings and one customization
        // menu exist afterwards, and the store opens in SELF_BUY.
        for (int i = 0; i < 2; i++)
        {
            header.addCoinsButtonClicked();
            header.settingsButtonClicked();
            header.EditPlayerButtonClicked();
        }
        Host.Step();
        Equal(StoreMenuListener.StoreMenuState.SELF_BUY, StoreMenuListener.state);
        Equal(new[] { 1, 1, 1, 0 }, new[] { "StoreMenu", "settingMenu", "playerCustomMenu", "MainMenu" }.Select(tag => GameObject.FindGameObjectsWithTag(tag).Length));
    }

    [Theory]
    [InlineData(State.SELECTION_MENU, "MainMenu")]
    [InlineData(State.MAIN_MENU, "")]
    [InlineData(State.PLAYER_POSTCUSTOM_MENU, "")]
    public void HeaderHomeLoadsTheMainMenuExceptFromItself(State state, string level)
    {
        var header = Header();
        MenuManager.state = state;
        // Home loads MainMenu and sets its state only from other menus. From the main menu itself
        // or the post-customization menu, nothing loads and the state is kept.
        header.homeButtonClicked();
        Equal(level, Level());
        Equal(level == "" ? state : State.MAIN_MENU, MenuManager.state);
    }
}

/*
 * Checks the pop-up dialogs by instantiating their prefabs, calling their button handlers directly
 * and then asserting on static game state. MenuTest holds the shared helpers: Open clones a
 * Resources prefab, Wake starts a scene built by Scenes and steps its first frame, and the small
 * readers return coins, unlocks, the loaded level and the shortfall label. A dialog that closes
 * itself on a button press is only seen as gone after Host.Step, so each close is followed by a
 * step before its null check.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// Opens prefabs and finds what the menu scripts opened.
public abstract class MenuTest : Fresh
{
    protected static T Open<T>(string path) where T : Component
    {
        // Resources.Load returns the prefab as a plain Object, so the clone is cast to GameObject
        // before the component lookup. Unity gives the clone a "(Clone)" suffix, which Opened
        // relies on.
        return ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(path))).GetComponent<T>();
    }

    /// <summary>
    /// Yields null when no such component exists, which the tests use to check that a dialog has
    /// gone.
    /// </summary>
    protected static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    protected static bool Opened(string menu)
    {
        // Matches only instantiated prefabs, e.g. Opened("MainMenu") looks for an object named
        // "MainMenu(Clone)".
        return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == menu + "(Clone)");
    }

    // Wakes the built scene and steps its first frame (Start).
    protected static T Wake<T>(GameObject root) where T : Component
    {
        Host.WakeScene();
        Host.Step();
        return root.GetComponent<T>();
    }

    /// <summary>
    /// Reads the shortfall label of whichever insufficient-amount dialog is found, so an open
    /// dialog must exist when this is called.
    /// </summary>
    protected static string Needed() { return Find<InsufficientAmountDialogListener>().neededCoinsLabel.text; }

    protected static int Coins() { return GameConstants.getCoins(); }

    protected static bool Unlocked(string item) { return GameConstants.isItemUnlocked(item); }

    protected static string Level() { return Application.loadedLevelName; }
}

public class MenuDialogTests : MenuTest
{
    const string Alert = "SubMenus/AlertDialog", Insufficient = "SubMenus/InsufficientAmoutDialog";

    [Fact]
    public void AlertShowsTextAndCoinsOkRunsTheHandlersCloseDropsThem()
    {
        // These statics are read while the prefab is instantiated, as the label check right after
        // Open shows, so they must be set first.
        AlertDialogManager.descriptionText = "not enough coins";
        AlertDialogManager.coinText = "75";
        AlertDialogManager.shouldShowCoinWidget = true;
        int confirmed = 0;
        AlertDialogManager.OnClickEvent handler = () => confirmed++;
        AlertDialogManager.AlertDialogConfirmButtonClicked += handler;
        var alert = Open<AlertDialogManager>(Alert);
        Equal(new[] { "not enough coins", "75" }, new[] { alert.descriptionLabel.text, alert.coinLabel.text });
        True(alert.coinWidget.activeSelf);
        alert.okButtonClicked();
        Host.Step();
        Equal(1, confirmed);
        // Unity's overloaded == treats a destroyed component as null, which is how the close is
        // detected after the step.
        True(alert == null);
        alert = Open<AlertDialogManager>(Alert);
        alert.closeButtonClicked();
        Host.Step();
        True(alert == null);
        // A third dialog's OK leaves the count at 1, showing that the handlers registered before
        // the first dialog no longer run.
        Open<AlertDialogManager>(Alert).okButtonClicked();
        Equal(1, confirmed);
    }

    [Fact]
    public void InsufficientUnlockPaysAndRefreshesMapAndHeaderElseAlertsNotEnoughCoins()
    {
        var header = Scenes.Header();
        var map = Wake<WorldMapMenuListener>(Scenes.WorldMapMenu());
        // Selecting America makes it the continent the unlock applies to, and the later checks
        // expect its second country, America_2.
        map.SelectContinent(map.continentLocks[0].transform.parent.gameObject);
        GameConstants.neededCoins = 50;
        var dialog = Open<InsufficientAmountDialogListener>(Insufficient);
        Equal("50", dialog.neededCoinsLabel.text);
        dialog.unlockButtonClicked();
        Host.Step();
        // The balance starts at 500, and paying the 50 needed leaves 450, which the header label
        // mirrors.
        Equal(450, Coins());
        True(Unlocked("America_2"));
        False(map.teamLocks[1].activeSelf);
        Equal("450", header.coinsLabel.text);
        True(dialog == null);
        // With 500 needed and only 450 held, the unlock falls through to the "not enough coins"
        // alert, and neither the coins nor America_3 change.
        GameConstants.neededCoins = 500;
        Open<InsufficientAmountDialogListener>(Insufficient).unlockButtonClicked();
        Host.Step();
        Equal(450, Coins());
        False(Unlocked("America_3"));
        Equal("not enough coins", Find<AlertDialogManager>().descriptionLabel.text);
        True(Find<InsufficientAmountDialogListener>() == null);
    }

    [Fact]
    public void InsufficientStoreQuickBuyAndVideoButtons()
    {
        var ads = Scenes.UI();
        Open<InsufficientAmountDialogListener>(Insufficient).QuickBuyButtonClicked();
        Equal(StoreMenuListener.StoreMenuState.QUICK_BUY, StoreMenuListener.state);
        Open<InsufficientAmountDialogListener>(Insufficient).storeMenuButtonClicked();
        Equal(StoreMenuListener.StoreMenuState.SELF_BUY, StoreMenuListener.state);
        // Both the quick-buy button and the store button opened a store menu, hence two tagged
        // objects.
        Equal(2, GameObject.FindGameObjectsWithTag("StoreMenu").Length);
        Open<InsufficientAmountDialogListener>(Insufficient).WatchVideoAdsClicked();
        Host.Step();
        // The AdController returned by Scenes.UI records ad requests. The video button sends
        // exactly one rewarded request and marks the reward as owed to this dialog.
        Equal(new[] { AdConstants.States.OnRewarded }, ads.requests);
        Equal(GameConstants.AdRewardStates.Insufficient, GameConstants.rewardCurrentState);
        True(Find<InsufficientAmountDialogListener>() == null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KoFinalPaysAWinOnceAndCloseOrOkResetsTheTournament(bool won)
    {
        // 1 marks a won final and 0 a lost one. The added team and the match number give the reset
        // something to clear.
        GameConstants.isSuddenMatchWinner = won ? 1 : 0;
        GameModeManager.tornamentPlayingTeams.Add("BRA");
        GameModeManager.tournamentMatchNumber = 3;
        var ko = Wake<koFinalDialogueListener>(Scenes.KoFinalDialog());
        // Ninety frames pass before the coin check, so a reward paid on every frame would show up
        // as a larger balance.
        Steps(90);
        // A win adds 500 to the starting 500, for 1000 in total. A loss adds nothing and the label
        // shows "0".
        Equal(won ? 1000 : 500, Coins());
        Equal(won ? "500" : "0", ko.coinLabel.text);
        Equal(won ? "congratulations!!! you win the tournament." : "you lost the tournament. Do you want to reset current tournament?", ko.descriptionLabel.text);
        if (won) ko.closeButtonClicked();
        else ko.okButtonClicked();
        Host.Step();
        // Summing the winner flag, the team count and the match number checks in one assertion
        // that all three are back at zero.
        Equal(0, GameConstants.isSuddenMatchWinner + GameModeManager.tornamentPlayingTeams.Count + GameModeManager.tournamentMatchNumber);
        // An empty level name means no scene load was requested, so only the win path's close
        // returns to MainMenu.
        Equal(won ? "MainMenu" : "", Level());
        True(ko == null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeagueFinalPaysOnceAndEitherButtonResetsAndLeaves(bool ok)
    {
        // Saving match 9 to PlayerPrefs lets the later check prove that the reset deletes the
        // saved key as well as the static field.
        GameConstants.leaguaeMatchNumber = 9;
        GameConstants.SaveleaguaeStaticVariablesValue();
        var dialog = Wake<leaguageFinalDialogueListener>(Scenes.LeagueFinalDialog());
        Steps(90);
        // The league final pays 1000, taking the 500 start to 1500, and pays it only once across
        // the 90 frames.
        Equal(1500, Coins());
        Equal("1000", dialog.coinLabel.text);
        if (ok) dialog.okButtonClicked();
        else dialog.closeButtonClicked();
        Host.Step();
        Equal(0, GameConstants.leaguaeMatchNumber);
        False(PlayerPrefs.HasKey("leaguaeMatchNumber"));
        Equal("MainMenu", Level());
        True(dialog == null);
    }

    [Fact]
    public void LanguageButtonsSelectTheirLanguageFrenchShowsInAnAlertAndBackLeaves()
    {
        var menu = Wake<LanguageMenuListeners>(Scenes.LanguageMenu());
        Equal(MenuManager.MenuState.LANGUAGE_MENU, MenuManager.state);
        // Each entry is turned into its handler name, e.g. "French" becomes "frenchBtn", and
        // SendMessage calls that handler on the menu object.
        foreach (string language in Enumerable.Reverse(GameConstants.lang))
        {
            menu.gameObject.SendMessage(language.ToLower() + "Btn");
            Equal(language, Localization.language);
        }
        menu.frenchBtn();
        // The alert opened while French is active shows the translated text, and switching to
        // English relabels that same open alert.
        AlertDialogManager.descriptionText = "not enough coins";
        var alert = Open<AlertDialogManager>(Alert);
        Equal("Pas assez de pièces", alert.descriptionLabel.text);
        menu.englishBtn();
        Equal("not enough coins", alert.descriptionLabel.text);
        menu.BackBtn();
        Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
        Equal("MainMenu", Level());
    }
}

/*
 * Drives the shared header bar: the coin count, player name, flag and level number, plus buttons
 * that open store, profile, settings and customization prefabs or hand ad requests to the
 * AdController. Ad requests set static state in GameConstants and AdConstants before ChangeState
 * is called on the object tagged "UI". Menu switches go through the static MenuManager.state. The
 * tag checks keep a second copy of an open menu from being created.
 */
using UnityEngine;

public class HeaderMenuListener : MonoBehaviour {

	public UILabel coinsLabel;
	public UILabel playerName;
	public UILabel levelNumber;
	public UISprite flag;
	public UISprite saveName;
	public GameObject homeButton;
	private float timeSpan = 0;
	void Start() {
		GameConstants.loadMySelectedTeam ();
		// updateCoins also reloads the selected team and refreshes every header field, so the
		// lines after it set the same values again.
		updateCoins ();
		coinsLabel.text = "" + GameConstants.getCoins ();
		playerName.text = ControllerScript.team1Name;
	}

	public void UpdateMyName()
	{
		// Assigns the inherited Object.name, which renames this GameObject, and then stores that
		// text as the saved player name.
		name = playerName.text;
		PlayerPrefs.SetString ("playerName", name);
		saveName.spriteName = "Btn_Cross";
	}
	public void edittingMyName()
	{
		saveName.spriteName = "Btn11";
	}

	public void updateCoins(){
		// Pops the coin label from zero scale back to full size; ignoretimescale lets the bounce
		// play while the game is paused.
		iTween.ScaleFrom (coinsLabel.gameObject, iTween.Hash("x", 0,"y",0,"z",0,"Time", 0.6f, "ignoretimescale", true, "EaseType","easeOutBounce"));
		iTween.ScaleTo (coinsLabel.gameObject, iTween.Hash("x", 1,"y",1,"z",1,"Time", 0.6f, "ignoretimescale", true, "EaseType","easeOutBounce","delay",0.1f));
		coinsLabel.text = "" + GameConstants.getCoins ();
		GameConstants.loadMySelectedTeam ();
		playerName.text = ControllerScript.team1Name;
		// The flag sprite is looked up by the team name, so each team needs a sprite with exactly
		// that name in the atlas.
		flag.spriteName = ControllerScript.team1Name;
		levelNumber.text = " " +BridgeMapListener.currentLevelNumber;

	}
	public void addCoinsButtonClicked(){
		// The store opens only when no object tagged StoreMenu exists, so repeated taps do not
		// stack stores.
		if(GameObject.FindGameObjectWithTag("StoreMenu")==null){
			StoreMenuListener.state = StoreMenuListener.StoreMenuState.SELF_BUY;
			Instantiate (Resources.Load ("Menus/StoreMenu"));
		}
	}
	public void updateProfileButtonClicked(){

		Instantiate (Resources.Load ("Menus/PlayerProfileMenu"));
	}

	public void freeCoinsButtonClicked(){
		// The reward context is recorded even when no UI object is found and no ad is requested.
		GameConstants.rewardCurrentState=GameConstants.AdRewardStates.Header;
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState = AdConstants.States.OnRewarded;
			ui.GetComponent<AdController> ().ChangeState ();
		}
	}
	public void homeButtonClicked(){
		// Does nothing when the main menu or the post-customization menu is already showing.
		if (MenuManager.state != MenuManager.MenuState.MAIN_MENU && MenuManager.state != MenuManager.MenuState.PLAYER_POSTCUSTOM_MENU) {
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			ControllerScript.LoadMainMenuScene ();
		}
	}
	public void teamSelectionButtonClicked(){
		Instantiate (Resources.Load ("Menus/RegionTeamSelectionMenu"));
	}
	public void enableHomeButton()
	{
		homeButton.SetActive (true);
	}
	
	public void disableHomeButton()
	{
		homeButton.SetActive (false);
	}
	public void moreGamesButtonClicked(){
		
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState = AdConstants.States.OnMoreGames;
			ui.GetComponent<AdController> ().ChangeState ();
		}
	}
	public void ShowRewardVideo(){
		GameConstants.rewardCurrentState=GameConstants.AdRewardStates.Header;
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState = AdConstants.States.OnRewarded;
			ui.GetComponent<AdController> ().ChangeState ();
		}
	}
	public void EarnCoinsMenu(){
		Instantiate (Resources.Load ("Menus/EarnCoinsMenu"));
		MenuManager.state = MenuManager.MenuState.EARN_COINS_MENU;
		// The main menu object is removed after the earn-coins menu is created and the state is
		// switched.
		DestroyObject(GameObject.FindGameObjectWithTag("MainMenu"));
	}

	public void settingsButtonClicked(){
		if(GameObject.FindGameObjectWithTag("settingMenu")==null){
			Instantiate (Resources.Load ("SubMenus/SettingsMenu"));
		}
	}

	public void EditPlayerButtonClicked(){
		if(GameObject.FindGameObjectWithTag("MainMenu")!=null){
			Destroy (GameObject.FindGameObjectWithTag ("MainMenu"));	
		}
		MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
		if (GameObject.FindGameObjectWithTag("playerCustomMenu") == null) {
			Instantiate (Resources.Load ("Menus/PlayerCustomizationMenu"));
		}

	}
}

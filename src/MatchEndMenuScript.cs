/*
 * Builds the match-end summary from GameStatsScript totals: the team flags and names, the score,
 * and three bars whose targets come from goal difference, pass share and goal share. It also
 * records stats, pays the win reward and unlocks world-map progress. Stats are read before
 * resetStatsData clears them at the end of Start. Update then grows the bars toward their targets
 * with a step that gets bigger each frame.
 */
using UnityEngine;

public class MatchEndMenuScript : MonoBehaviour {

	public UILabel coinLabel;
	public UILabel winBonusLabel;
	public UILabel team1Name,team2Name,goalLabel;
	public UISprite team1flag,team2flag;
	private int stars;
	public GameObject score,buttons,bars;
	public UISlider poss,pass,attack;
	float  possValue,passValue,attackValue;  
	public GameObject effects;
	float factor = 0;
	// Use this for initialization
	void Start () {
		poss.value = 0;
		pass.value = 0;
		attack.value = 0;

		GameConstants.loadMySelectedTeam ();
		team1flag.spriteName = ControllerScript.team1Name;
		team2flag.spriteName = ControllerScript.getTeamNameInt(ControllerScript.team2);
		team1Name.text = ControllerScript.team1Name;
		team2Name.text =""+ ControllerScript.getTeamNameInt (ControllerScript.team2);
		goalLabel.text = GameStatsScript.ownTempTeamGoals + " - " + GameStatsScript.otherTempTeamGoals;
		// The +1 keeps the denominator above zero; e.g. 9 own and 10 other passes gives 9 / 20 =
		// 0.45.
		float pa = GameStatsScript.ownTeamPasses + GameStatsScript.otherTeamPasses + 1;
		pa = GameStatsScript.ownTeamPasses / pa;
		float atk = GameStatsScript.ownTempTeamGoals + GameStatsScript.otherTempTeamGoals;
		// This is the own share of all goals, e.g. a 3 - 1 result gives 0.75.
		atk = GameStatsScript.ownTempTeamGoals / atk;
		int diffOfGoals = GameStatsScript.ownTempTeamGoals - GameStatsScript.otherTempTeamGoals;
		// Maps the goal margin to a fixed bar value: 10 or more gives 1, 6–9 gives 0.9, 3–5 gives
		// 0.6, 1–2 gives 0.55, and draws or losses give 0.3.
		if (diffOfGoals >= 10) {
			possValue = 1;
		} else if (diffOfGoals > 5 && diffOfGoals < 10) {
			possValue = 0.9f;
		}else if(diffOfGoals > 2 && diffOfGoals <= 5) {
			possValue = 0.6f;
		}else if(diffOfGoals > 0 && diffOfGoals <= 2) {
			possValue = 0.55f;
		}else{
			possValue = 0.3f;
		}
		passValue = pa;
		attackValue = atk;
		
		GameConstants.recordTotalGoals (GameStatsScript.ownTempTeamGoals);
		GameConstants.recordTotalPasses (GameStatsScript.ownTeamPasses);
		
		if (GameConstants.winner == GameConstants.Winner.PLAYER) {
			winBonusLabel.text = "reward";
			effects.SetActive(true);
			GameConstants.recordAMatchWon();
			// Coins are added to the saved total, and the counting label animates up to the same
			// win amount.
			GameConstants.updateCoins (GameConstants.getCoins()+GameConstants.CoinsEarnQuickMatchWin);
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.CoinsEarnQuickMatchWin;
			coinLabel.text = "" + GameConstants.CoinsEarnQuickMatchWin;
			
			if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH) {

			} else if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP) {

				// A selectedCountry equal to the team array length means the last country of that
				// continent. Beating it unlocks the next continent and its first country, in the
				// chain America, Africa, Oceania, Asia, Europe.
				if (GameConstants.selectedContinent.Equals ("America") &&
				    GameConstants.selectedCountry == ControllerScript.AmericanTeams.Length) {
					GameConstants.unlockItem ("Africa");
					GameConstants.unlockItem ("Africa_1");
				} else if (GameConstants.selectedContinent.Equals ("Africa") &&
				           GameConstants.selectedCountry == ControllerScript.AfricanTeams.Length) {
					GameConstants.unlockItem ("Oceania");
					GameConstants.unlockItem ("Oceania_1");
				} else if (GameConstants.selectedContinent.Equals ("Oceania") &&
				           GameConstants.selectedCountry == ControllerScript.OceanicTeams.Length) {
					GameConstants.unlockItem ("Asia");
					GameConstants.unlockItem ("Asia_1");
				} else if (GameConstants.selectedContinent.Equals ("Asia") &&
				           GameConstants.selectedCountry == ControllerScript.AsianTeams.Length) {
					GameConstants.unlockItem ("Europe");
					GameConstants.unlockItem ("Europe_1");
				} else if (GameConstants.selectedContinent.Equals ("Europe") &&
				           GameConstants.selectedCountry == ControllerScript.EuropianTeams.Length) {
					Debug.Log ("gameFinished...");
				} else {
					// Otherwise the next country in the same continent is unlocked, e.g. beating
					// "Asia" country 2 unlocks "Asia_3".
					GameConstants.unlockItem (GameConstants.selectedContinent + "_" + (GameConstants.selectedCountry + 1));
				}
				
			} else if (GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE) {
				GameConstants.setTotalWinsChallenges (GameConstants.getTotalWinsChallenges () + 1);
			}
		} else if (GameConstants.winner == GameConstants.Winner.AI) {
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = 0;
			coinLabel.text = "" + 0;
			winBonusLabel.text = "match loss";
			effects.SetActive(false);
		} else if(GameConstants.winner == GameConstants.Winner.DRAW) {
			winBonusLabel.text = "draw ";
		
		}
		if (GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE) {
			GameConstants.setTotalPlayedChallenges (GameConstants.getTotalPlayedChallenges () + 1);
		}
		// The label text doubles as the UILocalize key, and reloading the current language then
		// swaps in the translated string.
		winBonusLabel.GetComponent<UILocalize>().key = winBonusLabel.text;
		Localization.LoadAndSelect (Localization.language);
		// Must stay last, because everything above reads the match stats it clears.
		GameStatsScript.resetStatsData ();
	}

	void Awake(){

	}

	public void ResumeButtonClicked()
	{
		
		Debug.Log ("Mode:" + GameModeManager.mode);
		if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH ||
		    GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE) {
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			ControllerScript.LoadMainMenuScene ();
		} else {
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			ControllerScript.LoadMainMenuScene ();
		}

		Destroy (transform.root.gameObject);
	}

	public void EndMatchButtonClicked()
	{
		QuitMatch ();
	}

	public void RestartButtonClicked()
	{
		ControllerScript.LoadGamePlayScene ();
	}

	public void MoreGamesButtonCLicked()
	{
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState = AdConstants.States.OnMoreGames;
			ui.GetComponent<AdController> ().ChangeState ();
		}
	}

	private void QuitMatch()
	{
		Debug.Log ("Mode:" + GameModeManager.mode);
		if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH ||
		    GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE) {
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			ControllerScript.LoadMainMenuScene ();
		} else {
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			ControllerScript.LoadMainMenuScene ();
		}
	}

	private void AlertDialogConfirmButtonClicked() 
	{
		QuitMatch ();
	}
	
	void OnDestroy()
	{
		// Unsubscribing an absent handler is a no-op in C#, so this is harmless when the handler
		// was never added.
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}

	void Update () {
		// The step grows by 0.0005 every frame, so after n frames a bar has risen by
		// 0.0005·n(n+1)/2. For example, it reaches 0.55 after about 47 frames.
		factor += 0.0005f;	
		if (poss.value < possValue) {
			// A bar keeps stepping while it is below its target, so it can end slightly above the
			// target.
			poss.value += factor;
		}
		if (pass.value < passValue) {
			pass.value += factor;
		}
		if (attack.value < attackValue) {
			attack.value += factor;
		}
	}
	public void ShowRewardVideo(){
		GameConstants.rewardCurrentState=GameConstants.AdRewardStates.MatchEnd;
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState = AdConstants.States.OnRewarded;
			ui.GetComponent<AdController> ().ChangeState ();
		}
	}
}

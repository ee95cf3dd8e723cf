/*
 * Ends a sudden-death tournament. Awake shows the static description and scales the box in. Start,
 * which runs after Awake, replaces the text with a win or loss message, pays the tournament coins
 * on a win and localizes the text. Both buttons reset the tournament's static state.
 */
using UnityEngine;

public class koFinalDialogueListener : MonoBehaviour {

	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static event OnClickEvent AlertDialogCancelButtonClicked;
	public UILabel descriptionLabel;
	public UILabel coinLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;

	
	public static string descriptionText;
	public static bool enableCloseButton;
	public delegate void OnClickEvent();

	void Start()
	{
		// Only the value 1 counts as a win; any other value shows the loss message with zero
		// coins.
		if(GameConstants.isSuddenMatchWinner == 1)
		{
			descriptionLabel.text = "congratulations!!! you win the tournament.";
			coinLabel.text = "" + GameConstants.coinsToWinSuddenDeathTournament;
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsToWinSuddenDeathTournament;
			// Coins are granted whenever Start runs with a winning flag, so each new instance of
			// this dialog pays again.
			GameConstants.updateCoins(GameConstants.getCoins()+ GameConstants.coinsToWinSuddenDeathTournament);
		}
		else
		{
			descriptionLabel.text = "you lost the tournament. Do you want to reset current tournament?";
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = 0;
			coinLabel.text = "" + 0;
		}
		descriptionLabel.GetComponent<UILocalize>().key = descriptionLabel.text;
		Localization.LoadAndSelect (Localization.language);
	}

	void Awake(){
		descriptionLabel.text = descriptionText;
		iTween.ScaleFrom (alertBoxBody, iTween.Hash("x", 0,"y",0,"z",0,"Time", 0.6f, "ignoretimescale", true));
	}
	public void closeButtonClicked()
	{

		GameConstants.SuddenDeathQuitAndResetStaticVariables();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene();

		Destroy (transform.root.gameObject); 
	}
	
	public void okButtonClicked()
	{
		GameConstants.SuddenDeathQuitAndResetStaticVariables();
		// Unlike closeButtonClicked, this only sets the menu state and does not load the main menu
		// scene.
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		Destroy (transform.root.gameObject); 
	}
	public void destory()
	{
		Destroy (transform.root.gameObject);   
	}
}

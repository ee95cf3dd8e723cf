/*
 * Shows the league-win dialog. Start always displays the win message, adds the league prize to the
 * saved coins and localizes the text, overwriting the description that Awake set. Both buttons
 * reset the league's static state and return to the main menu scene.
 */
using UnityEngine;

public class leaguageFinalDialogueListener : MonoBehaviour {
	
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
		descriptionLabel.text = "congratulations!!! you win the tournament.";
		coinLabel.text = "" + GameConstants.coinsToWinLeaguae;
		coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsToWinLeaguae;
		// The prize is added in Start, so it is paid once for every instance of this dialog that
		// gets created.
		GameConstants.updateCoins(GameConstants.getCoins()+ GameConstants.coinsToWinLeaguae);
		// The English sentence serves as the localization key, and reloading the language
		// translates it.
		descriptionLabel.GetComponent<UILocalize>().key = descriptionLabel.text;
		Localization.LoadAndSelect (Localization.language);
	}

	void Awake(){
		descriptionLabel.text = descriptionText;
		iTween.ScaleFrom (alertBoxBody, iTween.Hash("x", 0,"y",0,"z",0,"Time", 0.6f, "ignoretimescale", true));
	}
	public void closeButtonClicked()
	{
		Debug.Log ("cancel button click");
		GameConstants.leaguaeQuitAndResetStaticVariables();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene();

		Destroy (transform.root.gameObject); 
	}
	
	public void okButtonClicked()
	{

		// Same sequence as closeButtonClicked without the log line: reset the league, set the menu
		// state, then load the main menu.
		GameConstants.leaguaeQuitAndResetStaticVariables();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene();
		Destroy (transform.root.gameObject); 
	}
	public void destory()
	{
		Destroy (transform.root.gameObject);   
	}
}

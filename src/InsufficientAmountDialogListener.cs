/*
 * Shows a "not enough coins" popup whose text and needed amount come from static fields set before
 * the prefab is created. Its buttons open the store, request a rewarded ad, or spend coins to
 * unlock the next country. Each button destroys the whole dialog root.
 */
using UnityEngine;

public class InsufficientAmountDialogListener : MonoBehaviour {

	/// <summary>
	/// Static, so subscribers outlive any single dialog instance until closeButtonClicked clears
	/// them.
	/// </summary>
	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public UILabel details;
	public UILabel descriptionLabel;
	public UILabel neededCoinsLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;

	
	public static string descriptionText;
	public static bool enableCloseButton;
	public delegate void OnClickEvent();

	void Awake(){
		descriptionLabel.text = descriptionText;
		neededCoinsLabel.text = "" + GameConstants.neededCoins;
		iTween.ScaleFrom (alertBoxBody, iTween.Hash("x", 0,"y",0,"z",0,"Time", 0.6f, "ignoretimescale", true, "EaseType","easeOutBounce"));
	}

	public void closeButtonClicked()
	{
		
		// Setting the event to null drops every subscriber, so a later dialog does not fire
		// handlers left behind by this one.
		AlertDialogConfirmButtonClicked = null;

		Destroy (transform.root.gameObject); 
	}
	
	public void okButtonClicked()
	{
		Debug.Log ("ok button taped on alertbox");
		
		if(AlertDialogConfirmButtonClicked != null)
		AlertDialogConfirmButtonClicked ();
		
		Destroy (transform.root.gameObject); 
	}
	public void storeMenuButtonClicked()
	{
		StoreMenuListener.state = StoreMenuListener.StoreMenuState.SELF_BUY;
		Instantiate (Resources.Load ("Menus/StoreMenu"));
		Destroy (transform.root.gameObject); 
	}
	public void QuickBuyButtonClicked()
	{
		StoreMenuListener.state = StoreMenuListener.StoreMenuState.QUICK_BUY;
		Instantiate (Resources.Load ("Menus/StoreMenu"));
		Destroy (transform.root.gameObject); 
	}
	public void WatchVideoAdsClicked(){
		GameConstants.rewardCurrentState=GameConstants.AdRewardStates.Insufficient;
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState = AdConstants.States.OnRewarded;
			ui.GetComponent<AdController> ().ChangeState ();
		}
		
		MenuManager.state = MenuManager.MenuState.SELECTION_MENU;
		Destroy (transform.root.gameObject); 
	}
	public void unlockButtonClicked()
	{
		if (GameConstants.getCoins () >= GameConstants.neededCoins) {
			GameConstants.updateCoins (GameConstants.getCoins()-GameConstants.neededCoins);
			// Unlocks the country after the last one unlocked, e.g. continent "Africa" with
			// lastCountryUnlocked 3 unlocks "Africa_4".
			GameConstants.unlockItem(GameConstants.selectedContinent +"_"+ (GameConstants.lastCountryUnlocked+1));
			// Refreshes the world map and then the header so both show the new unlock and coin
			// balance.
			WorldMapMenuListener.share.SelectContinentAgain (GameConstants.selectedContinent);
			if(GameObject.FindGameObjectWithTag("Header")!=null){
				GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
			}
			Destroy (transform.root.gameObject); 
		} else {
			DestroyObject(transform.root.gameObject);
			// The alert's static text and close flag are set before its prefab is instantiated.
			AlertDialogManager.descriptionText = "not enough coins";
			AlertDialogManager.enableCloseButton = true;
			Instantiate (Resources.Load ("SubMenus/AlertDialog"));
		}
	}
}

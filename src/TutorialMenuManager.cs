/*
 * Plays a timed punch tutorial by chaining Invoke calls. Six seconds after Awake it prompts a jab,
 * and each performed handler hides the current widgets, shows praise and schedules the next prompt
 * after delayBetweenNextAction seconds. The order is jab, cross, upper cut left and upper cut
 * right, then two closing messages, and finally the panel is hidden. Every text change sets the
 * label's UILocalize key to the English text, reloads the current language so the text is
 * translated, and restarts the typewriter effect. state records the current prompt, and each
 * handler returns early in the states it guards against.
 */
using UnityEngine;

public class TutorialMenuManager : MonoBehaviour {

	public GameObject crossButton,leftJabButton,upperCutRightWidget,upperCutLeftWidget,closeButton,leftActionButton,rightActionButton;
	public UILabel instructionLabel;
	/// <summary>
	/// Seconds between steps; the closing panel waits twice this long.
	/// </summary>
	int delayBetweenNextAction=3;
	
	enum TutorialState{JAB,CROSS,UPPER_CUT_RIGHT,UPPER_CUT_LEFT,FINISHED};
	/// <summary>
	/// Starts as JAB, the enum's first value, before startForJab runs.
	/// </summary>
	TutorialState state;
	
	// Use this for initialization
	void Awake () {
	
		// All prompts start hidden until the timed sequence turns them on.
		crossButton.SetActive(false);
		leftJabButton.SetActive(false);
		upperCutRightWidget.SetActive(false);
		upperCutLeftWidget.SetActive(false);
		closeButton.SetActive(false);
		leftActionButton.SetActive(false);
		rightActionButton.SetActive(false);
		Invoke("startForJab",6);
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
	}
	
	void startForJab()
	{
		state=TutorialState.JAB;
		leftActionButton.SetActive(true);
		leftJabButton.SetActive(true);
		instructionLabel.text="Tap, To Perform Jab!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
	
	
	void jabPerformed()
	{
		// Ignored after the tutorial ends or during the upper cut left prompt. Any other state,
		// including the default JAB before the prompt shows, proceeds and schedules startForCross.
		if(state==TutorialState.FINISHED||state==TutorialState.UPPER_CUT_LEFT)
			return;
		
		leftJabButton.SetActive(false);
		leftActionButton.SetActive(false);
		instructionLabel.text="Great!!!";
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
		animateLabel();
		Invoke("startForCross",delayBetweenNextAction);
	
	}
	
	void startForCross()
	{
		state=TutorialState.CROSS;
		rightActionButton.SetActive(true);
		crossButton.SetActive(true);
		instructionLabel.text="Tap, To Perform Cross!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
	
	void crossPerformed()
	{
		// Same pattern: skipped once finished or during the upper cut right prompt.
		if(state==TutorialState.FINISHED||state==TutorialState.UPPER_CUT_RIGHT)
			return;
		
		rightActionButton.SetActive(false);
		crossButton.SetActive(false);
		instructionLabel.text="Great!!!";
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
		animateLabel();
		Invoke("startForUpperCutLeft",delayBetweenNextAction);
	}
	
	void startForUpperCutLeft()
	{
		state=TutorialState.UPPER_CUT_LEFT;
		leftActionButton.SetActive(true);
		upperCutLeftWidget.SetActive(true);
		instructionLabel.text="Swipe, To Perform Upper Cut Left!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
	}
	void upperCutLeftPerformed()
	{
		// Skipped once finished or while the jab prompt is current.
		if(state==TutorialState.FINISHED||state==TutorialState.JAB)
			return;
		
		leftActionButton.SetActive(false);	
		upperCutLeftWidget.SetActive(false);
		instructionLabel.text="Great!!!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		animateLabel();
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
		Invoke("startForUpperCutRight",delayBetweenNextAction);
	}
	void startForUpperCutRight()
	{
		state=TutorialState.UPPER_CUT_RIGHT;
		rightActionButton.SetActive(true);
		upperCutRightWidget.SetActive(true);
		instructionLabel.text="Swipe, To Perform Upper Cut Right!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
	}
	void upperCutRightPerformed()
	{
		// Skipped once finished or while the cross prompt is current.
		if(state==TutorialState.FINISHED||state==TutorialState.CROSS)
			return;
		
		rightActionButton.SetActive(false);
		upperCutRightWidget.SetActive(false);
		instructionLabel.text="Great!!!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		animateLabel();
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
		
		// FINISHED is set before the closing messages are scheduled, so any later performed call
		// returns early.
		state=TutorialState.FINISHED;
		Invoke("endOfTutorialMessage",delayBetweenNextAction);
	}
	
	void endOfTutorialMessage()
	{
		instructionLabel.text="Thats it for NOW !!!";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
		// Both action buttons come back on after the last move.
		leftActionButton.SetActive(true);
		rightActionButton.SetActive(true);
		Invoke("displayPracticeMessage",delayBetweenNextAction);
	}
	
	void displayPracticeMessage()
	{
		instructionLabel.text="Do some practice and get your hands on";	
		instructionLabel.GetComponent<UILocalize>().key=instructionLabel.text;
		Localization.LoadAndSelect(Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();	
		
		
		closeButton.SetActive(true);
		// The close button appears now, and the panel hides after 2 × 3 = 6 seconds.
		Invoke("distroyInstructionPanel",delayBetweenNextAction*2);
	}
	void distroyInstructionPanel()
	{
		// Deactivates the label's parent object rather than destroying anything.
		instructionLabel.gameObject.transform.parent.gameObject.SetActive(false);
	}
	
	
	void animateLabel()
	{
	}
	
	public void closeButtonCliced()
	{
		// Tears down this menu, unlocks the "Tutorial" item, then loads the main menu scene.
		GameObject.Destroy(transform.root.gameObject);
		GameConstants.unlockItem("Tutorial");
		ControllerScript.LoadMainMenuScene();
		
	}
	
	public void settingButtonCliced ()
	{
		GameObject.Instantiate (Resources.Load ("SubMenus/SettingsMenu"));
	}
}

/*
 * Shows a modal alert set up through static fields, which the caller must set before instantiating
 * the dialog prefab because Awake reads them once, at creation. The OK button fires the static
 * confirm event. The close button instead clears every subscriber. Both buttons then destroy the
 * dialog's root object.
 */
using UnityEngine;

public class AlertDialogManager : MonoBehaviour
{
    public static event OnClickEvent AlertDialogConfirmButtonClicked;
    public static string descriptionText = null;
    public static string coinText;
    public static bool enableCloseButton;
    public UILabel descriptionLabel;
    public UILabel coinLabel;
    public GameObject closeButton;
    public GameObject alertBoxBody;
    public GameObject coinWidget;
    public static bool shouldShowCoinWidget;
    public delegate void OnClickEvent();

    void Awake()
    {
        if(enableCloseButton == false)
        {
            Destroy(closeButton);
        }        
        descriptionLabel.text = descriptionText;
        coinLabel.text = coinText;
        
        if(shouldShowCoinWidget)
        {
            coinWidget.SetActive(true);
        }
        else
        {
            coinWidget.SetActive(false);
        }
        // The description text also becomes the UILocalize key, and reloading the current language
        // applies that key to the label.
        descriptionLabel.GetComponent<UILocalize>().key = descriptionText;
        Localization.LoadAndSelect(Localization.language);
        
    }

    public void closeButtonClicked()
    {
        AlertDialogConfirmButtonClicked = null;
        Destroy(transform.root.gameObject);
    }

    public void okButtonClicked()
    {
        Debug.Log("ok button taped on alertbox");
        if (AlertDialogConfirmButtonClicked != null) {
        AlertDialogConfirmButtonClicked();
        }
        Destroy(transform.root.gameObject);
    }
}

/*
 * Drives the world map menu, where a continent view and a country list swap visibility on the same
 * screen. Starter unlocks the first continent and its first country, then styles each continent
 * button by its unlock state. Choosing an unlocked continent fills the country buttons from that
 * continent's team array and places the lock, pointer and watch-video markers according to the
 * "<continent>_<n>" unlock keys. Choosing an unlocked country opens the versus menu. Locked picks
 * raise dialogs, and the watch-video path subscribes to the alert dialog's confirm event to hand
 * control to the ad controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System;

public class WorldMapMenuListener : MonoBehaviour
{

    public GameObject continentParent;
    public GameObject pointer;
    public GameObject teamPointer;
    public GameObject watchVideoButtonSprite;
    public GameObject countryList;
    public GameObject[] continentLocks;
    public GameObject[] regionTeams;
    public GameObject[] teamLocks;
    /// <summary>
    /// Points at the most recently started instance of this menu.
    /// </summary>
    public static WorldMapMenuListener share;
    /// <summary>
    /// limit holds the country count of the last continent shown and is shared by both
    /// continent-selection methods.
    /// </summary>
    int index, limit;

    // Use this for initialization
    void Start()
    {
        share = this;
        Starter();
        AnalyticConstants.InitalCalls();
    }

    public void Starter()
    {
        // America and its first country are unlocked on every call, so at least one continent and
        // one country count as unlocked.
        GameConstants.unlockItem("America");
        GameConstants.unlockItem("America_1");
        // Each call starts from the continent view, with the country list hidden.
        continentParent.SetActive(true);
        countryList.SetActive(false);
        // The five blocks run in the order America, Africa, Oceania, Asia, Europe, using lock
        // indices 0 to 4. Each unlocked continent hides its lock, turns off the colour tween on
        // the other four, turns on its own and moves the pointer. The tween and pointer therefore
        // end on the last unlocked continent in that order; with America and Asia unlocked, they
        // end on Asia at (662, 189).
        if (GameConstants.isItemUnlocked("America"))
        {
            continentLocks[0].SetActive(false);
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(-76f, 283f, 0);
        }
        else
        {
            // For a locked continent, the parent's sprite is switched off while the lock stays
            // visible.
            continentLocks[0].transform.parent.GetComponent<UISprite>().enabled = false;
        }

        if (GameConstants.isItemUnlocked("Africa"))
        {
            continentLocks[1].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(62, 20f, 0);
        }
        else
        {
            continentLocks[1].transform.parent.GetComponent<UISprite>().enabled = false;
        }

        if (GameConstants.isItemUnlocked("Oceania"))
        {
            continentLocks[2].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(423f, -74f, 0);
        }
        else
        {
            continentLocks[2].transform.parent.GetComponent<UISprite>().enabled = false;
        }

        if (GameConstants.isItemUnlocked("Asia"))
        {
            continentLocks[3].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(662f, 189f, 0);
        }
        else
        {
            continentLocks[3].transform.parent.GetComponent<UISprite>().enabled = false;
        }

        if (GameConstants.isItemUnlocked("Europe"))
        {
            continentLocks[4].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(380f, 335f, 0);
        }
        else
        {
            continentLocks[4].transform.parent.GetComponent<UISprite>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Called with a continent button, whose GameObject name must equal one of the five continent
    /// names and its unlock key.
    /// </summary>
    public void SelectContinent(GameObject continent)
    {
        // The watch-video marker is shown up front and hidden again below when the continent's
        // last country is unlocked.
        watchVideoButtonSprite.SetActive(true);
        string continentName = continent.name;
        if (GameConstants.isItemUnlocked(continentName))
        {
            // The continent view is hidden and the choice is stored in
            // GameConstants.selectedContinent, which the unlock keys and SelectCountry read.
            continentParent.SetActive(false);
            GameConstants.selectedContinent = continentName;
            countryList.SetActive(true);

            // Each branch sets limit to that continent's team count. For each team it activates a
            // button and sets the button's sprite, normal and disabled sprites, and label to the
            // team name, so regionTeams needs at least that many entries.
            if (GameConstants.selectedContinent.Equals("America"))
            {
                limit = ControllerScript.AmericanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AmericanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AmericanTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Africa"))
            {
                limit = ControllerScript.AfricanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AfricanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AfricanTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Asia"))
            {
                limit = ControllerScript.AsianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AsianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AsianTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Oceania"))
            {
                limit = ControllerScript.OceanicTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.OceanicTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.OceanicTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Europe"))
            {
                limit = ControllerScript.EuropianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.EuropianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.EuropianTeams[i];
                }
            }
            // Countries are keyed 1-based as "<continent>_<n>", while teamLocks is 0-based, so
            // country n uses teamLocks[n - 1]. Each unlocked country overwrites
            // lastCountryUnlocked and the pointer, leaving both at the highest unlocked number.
            // Example: with limit 5 and countries 1 and 2 unlocked, lastCountryUnlocked ends at 2,
            // the pointer sits beside teamLocks[1] and the marker sits at teamLocks[2]; with all
            // five unlocked, the marker is hidden.
            for (int i = 1; i <= limit; i++)
            {
                if (GameConstants.isItemUnlocked(continentName + "_" + i))
                {
                    GameConstants.lastCountryUnlocked = i;
                    teamLocks[i - 1].SetActive(false);
                    teamPointer.transform.parent = teamLocks[i - 1].transform.parent;
                    // The lock's world position, shifted 70 units left, is applied as the
                    // pointer's local position under the lock's parent.
                    teamPointer.transform.localPosition = new Vector3(teamLocks[i - 1].transform.position.x - 70f, teamLocks[i - 1].transform.position.y, teamLocks[i - 1].transform.position.z);
                    if (i < limit)
                    {
                        // The marker is parented under the next lock's parent, and that lock's
                        // world position becomes its local position.
                        watchVideoButtonSprite.transform.parent = teamLocks[i].transform.parent;
                        watchVideoButtonSprite.transform.localPosition = teamLocks[i].transform.position;
                    }
                    else
                    {
                        // With the last country unlocked there is no next lock to mark, so the
                        // marker is hidden.
                        watchVideoButtonSprite.SetActive(false);
                    }
                }
                else
                {
                    // Locks are shown again for locked countries because the same lock objects are
                    // reused across continents.
                    teamLocks[i - 1].SetActive(true);
                }
            }
        }
        else
        {
            // The dialog reads these static fields in Awake, so they are set before the prefab is
            // instantiated.
            AlertDialogManager.descriptionText = "win against all the team of current region to unlock me.";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
        }


    }

    public void SelectCountry(GameObject country)
    {
        // The country button's name is its 1-based number; int.Parse throws a FormatException for
        // a non-numeric name.
        int countryNumber = int.Parse(country.name);
        if (GameConstants.isItemUnlocked(GameConstants.selectedContinent + "_" + countryNumber))
        {
            // Three analytics events record the continent, the level number and the combined
            // "<continent>_<n>" key.
            Analytics.CustomEvent("Continent", new Dictionary<string, object>
            {
                { "Continent_",GameConstants.selectedContinent}
            });

            Analytics.CustomEvent("LevelNumber", new Dictionary<string, object>
            {
                { "level",countryNumber}
            });

            Analytics.CustomEvent("Country", new Dictionary<string, object>
            {
                { "Country",GameConstants.selectedContinent+"_"+countryNumber}
            });

            // The country number is assigned to team2 directly, so it serves as the opponent's
            // team index.
            ControllerScript.team2 = countryNumber;
            GameConstants.selectedCountry = countryNumber;
            Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
            // The next menu is instantiated before this menu's root object is destroyed.
            Destroy(transform.root.gameObject);
        }
        else
        {
            // A locked pick still records the country number, then opens the insufficient-amount
            // dialog with 50 as the needed coins and hides the watch-video marker.
            GameConstants.selectedCountry = countryNumber;
            InsufficientAmountDialogListener.descriptionText = "defeat the current team first to play against me.";
            GameConstants.neededCoins = 50;
            InsufficientAmountDialogListener.enableCloseButton = true;
            Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
            watchVideoButtonSprite.SetActive(false);
        }
    }

    public void backButtonClicked()
    {
        // The continent view's active state shows which view is open. From the continent view, the
        // menu returns to the main menu. Otherwise every country button is hidden, so a continent
        // with fewer teams shows no leftovers from the previous one.
        if (continentParent.activeInHierarchy)
        {
            Instantiate(Resources.Load("Menus/MainMenu"));
            Destroy(transform.root.gameObject);
        }
        else
        {
            for (int i = 0; i < regionTeams.Length; i++)
            {
                regionTeams[i].SetActive(false);
            }
            countryList.SetActive(false);
            continentParent.SetActive(true);
        }
    }

    public void watchVideoButton()
    {
        // Subscribes to a static event; the handler unsubscribes itself on confirm, and the dialog
        // clears every subscriber on close.
        AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
        // The alert statics are set before instantiation because the dialog reads them in Awake.
        // The coin-widget flag is not set here and keeps its last value.
        AlertDialogManager.descriptionText = "Are you really want to unlock level by watching video ad?";
        AlertDialogManager.enableCloseButton = true;
        Instantiate(Resources.Load("SubMenus/AlertDialog"));
    }


    /// <summary>
    /// Runs when the alert's OK button is pressed. It first removes itself so a later dialog does
    /// not call it again, then records the map-level reward state. Only if an object tagged UI
    /// exists does it set the ad state to OnRewarded and ask that object's AdController to change
    /// state.
    /// </summary>
    void AlertDialogConfirmButtonClicked()
    {
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        GameConstants.rewardCurrentState = GameConstants.AdRewardStates.MapLevel;
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            ui.GetComponent<AdController>().ChangeState();
        }
    }
    /// <summary>
    /// Performs the same steps as SelectContinent but takes the continent name as a string, so it
    /// can run without a continent button object.
    /// </summary>
    public void SelectContinentAgain(string continent)
    {
        watchVideoButtonSprite.SetActive(true);
        string continentName = continent;
        if (GameConstants.isItemUnlocked(continentName))
        {
            continentParent.SetActive(false);
            GameConstants.selectedContinent = continentName;
            countryList.SetActive(true);

            // As in SelectContinent, limit changes only when the name matches one of the five
            // continents; otherwise the previous count is kept.
            if (GameConstants.selectedContinent.Equals("America"))
            {
                limit = ControllerScript.AmericanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AmericanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AmericanTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Africa"))
            {
                limit = ControllerScript.AfricanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AfricanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AfricanTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Asia"))
            {
                limit = ControllerScript.AsianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AsianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AsianTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Oceania"))
            {
                limit = ControllerScript.OceanicTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.OceanicTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.OceanicTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Europe"))
            {
                limit = ControllerScript.EuropianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.EuropianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.EuropianTeams[i];
                }
            }
            // Country n maps to teamLocks[n - 1]. The pointer and lastCountryUnlocked end at the
            // highest unlocked country, and the watch-video marker sits on the next lock or is
            // hidden after the last one.
            for (int i = 1; i <= limit; i++)
            {
                if (GameConstants.isItemUnlocked(continentName + "_" + i))
                {
                    GameConstants.lastCountryUnlocked = i;
                    teamLocks[i - 1].SetActive(false);
                    teamPointer.transform.parent = teamLocks[i - 1].transform.parent;
                    teamPointer.transform.localPosition = new Vector3(teamLocks[i - 1].transform.position.x - 70f, teamLocks[i - 1].transform.position.y, teamLocks[i - 1].transform.position.z);
                    if (i < limit)
                    {
                        watchVideoButtonSprite.transform.parent = teamLocks[i].transform.parent;
                        watchVideoButtonSprite.transform.localPosition = teamLocks[i].transform.position;
                    }
                    else
                    {
                        watchVideoButtonSprite.SetActive(false);
                    }
                }
                else
                {
                    teamLocks[i - 1].SetActive(true);
                }
            }
        }
        else
        {
            // A locked continent shows the same closable alert as in SelectContinent.
            AlertDialogManager.descriptionText = "win against all the team of current region to unlock me.";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
        }


    }
}

/*
 * Builds and shows a league table and picks the next league opponent. On Start it loads the saved
 * league state and creates a fresh table when both the match number and the team list are empty.
 * It then fills one ranking row per team, hides unused rows and marks as playing the first team
 * whose match number equals the current one. The next button takes the first non-player team that
 * has not yet faced the player, maps its name to a team index and opens the versus menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class LeaguaeLevelsMenuManager : MonoBehaviour
{
    public UILabel matchTitleLabel;
    public UILabel matchSubTitleLabel;
    public GameObject[] leaguaeTeamsRankingArray;
    public GameObject menuItemsWidget;
    void Awake()
    {
    }

    public void loadleaguaeTeams()
    {
        GameConstants.LoadleaguaeStaticVariablesValue();

        matchTitleLabel.text = GameConstants.leaguaeMatchNumber.ToString();
        Debug.Log("enter in leaguae playing teams.   2   ");
        // A new table is drawn only at match 0 with no stored teams, so a loaded table is kept.
        if (GameConstants.leaguaeMatchNumber == 0 && GameConstants.leaguaePlayingTeams.Count <= 0)
        {
            Debug.Log("checking leaguae sledon ");
            leaguaeRandomTeamSelection();
        }
    }

    void Start()
    {
        loadleaguaeTeams();
        for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
        {
            leaguaeTeam currentTeam = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];
            leaguaeTeamsRankingArray[i].GetComponentInChildren<UISprite>().spriteName = currentTeam.name;
            // The row's first five labels take win, lose, draw, points and name, in the order
            // GetComponentsInChildren returns them.
            UILabel[] statusLabels = leaguaeTeamsRankingArray[i].GetComponentsInChildren<UILabel>();
            statusLabels[0].text = currentTeam.win + "";
            statusLabels[1].text = currentTeam.lose + "";
            statusLabels[2].text = currentTeam.draw + "";
            statusLabels[3].text = currentTeam.pointss + "";
            statusLabels[4].text = currentTeam.name + "";
            if ((leaguaeTeamsRankingArray[i].GetComponentInChildren<UISprite>().spriteName == ControllerScript.team1Name))
            {
                statusLabels[4].text = GameConstants.getClubName();
            }
        }
        if (leaguaeTeamsRankingArray.Length > GameConstants.leaguaePlayingTeams.Count)
        {
            // Hides rows from the end down, so with 12 rows and 10 teams, rows 11 and 10 are
            // hidden.
            for (int i = leaguaeTeamsRankingArray.Length - 1; i >= GameConstants.leaguaePlayingTeams.Count; i--)
            {
                leaguaeTeamsRankingArray[i].SetActive(false);
            }
        }

        for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
        {
            leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];
            if (team.matchNumber == GameConstants.leaguaeMatchNumber)
            {
                team.playing = true;
                break;
            }
        }
    }

    public void nextButtonClicked()
    {
        // At match 9 the state is only saved, and no versus menu opens.
        if (GameConstants.leaguaeMatchNumber == 9)
        {
            GameConstants.SaveleaguaeStaticVariablesValue();
        } else
        {

            for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
            {
                leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];
                if (!team.alreadyPlayedWithHost)
                {
                    if (team.name != ControllerScript.team1Name)
                    {
                        team.alreadyPlayedWithHost = true;
                        GameConstants.leaguaeOppenentTeam = team.name;
                        // Scans team indices 0 to 11 for the one whose name matches the opponent;
                        // if none matches, team2 keeps its previous value.
                        for (int j = 0; j <= 11; j++)
                        {
                            if (GameConstants.leaguaeOppenentTeam == ControllerScript.getTeamNameInt(j))
                            {
                                ControllerScript.team2 = j;
                            }
                        }
                        break;

                    }

                }
            }

            GameConstants.OpponentTeamName = GameConstants.leaguaeOppenentTeam;
            MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
            Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
            Destroy(transform.root.gameObject);
        }
    }

    public void backButtonClicked()
    {
        MenuManager.state = MenuManager.MenuState.CAREER_MENU;
        Instantiate(Resources.Load("Menus/CareerMenu"));
        Destroy(transform.root.gameObject);
    }


    public void leaguaeRandomTeamSelection()
    {

        string[] teamsName = ControllerScript.getArrayOfLeagueTeams();

        if (GameConstants.leaguaePlayingTeams == null)
        {
            GameConstants.leaguaePlayingTeams = new ArrayList();
        }

        // The player's entry goes first, with 10 as its third argument and the true flag.
        // Opponents get their slot number 0 to 8 in that position, and false.
        leaguaeTeam playerTeam = new leaguaeTeam(ControllerScript.team1Name, 0, 10, true, 0, 0, 0, false);
        GameConstants.leaguaePlayingTeams.Add(playerTeam);

        teamsName = reshuffle(teamsName);

        int i = 0;
        // Takes nine opponents from the shuffled list, stepping past the player's own name when it
        // comes up. The list therefore needs ten names when that name falls among its first ten.
        for (int j = 0; j < 9; j++)
        {
            if (teamsName[i].Equals(ControllerScript.team1Name))
            {
                i = i + 1;
            }
            leaguaeTeam opponentTeam = new leaguaeTeam(teamsName[i], 0, j, false, 0, 0, 0, false);
            GameConstants.leaguaePlayingTeams.Add(opponentTeam);
            i = i + 1;
        }



    }

    private string[] reshuffle(string[] names)
    {

        // Fisher–Yates shuffle in place: each slot i swaps with a random slot from i to the end,
        // so the argument array itself is reordered and returned.
        for (int i = 0; i < names.Length; i++)
        {
            string tmp = names[i];
            int r = UnityEngine.Random.Range(i, names.Length);
            names[i] = names[r];
            names[r] = tmp;
        }

        return names;

    }
}

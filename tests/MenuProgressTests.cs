/*
 * Checks how the league, match-end, tutorial and knockout code move the player's progress forward.
 * League and End set the static inputs a scene reads when it starts (mode, goals, winner) and then
 * wake it, so these must be assigned before Wake. The assertions read values back through
 * PlayerPrefs and GameConstants, which shows which results are saved and which stay in static
 * fields. The knockout tests call GameModeManager's static draw and title methods many times
 * without a scene and judge their random output by its spread.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Mode = GameModeManager.GameMode;
using Winner = GameConstants.Winner;

public class MenuProgressTests : MenuTest
{
    static LeaguaeLevelsMenuManager League()
    {
        // The mode is set first because the league menu reads it while waking.
        GameModeManager.mode = Mode.LEAGUE;
        return Wake<LeaguaeLevelsMenuManager>(Scenes.LeagueLevelsMenu());
    }

    static MatchEndMenuScript End(int own, int other, Winner winner)
    {
        // The match-end screen uses the temporary goal counts and the winner on its first frame.
        // The win test later checks that the counts are zeroed afterwards.
        GameStatsScript.ownTempTeamGoals = own;
        GameStatsScript.otherTempTeamGoals = other;
        GameConstants.winner = winner;
        return Wake<MatchEndMenuScript>(Scenes.MatchEndMenu());
    }

    [Fact]
    public void LeagueDrawsTenTeamsShowsThemAndNextPlaysTheUnplayed()
    {
        var league = League();
        var teams = GameConstants.leaguaePlayingTeams.Cast<leaguaeTeam>().ToList();
        // All ten drawn names must come from ControllerScript.LeagueTeams, and the first entry is
        // the player's own team, GER.
        Equal(10, teams.Select(t => t.name).Intersect(ControllerScript.LeagueTeams).Count());
        Equal("GER", teams[0].name);
        for (int i = 0; i < 12; i++)
        {
            GameObject row = league.leaguaeTeamsRankingArray[i];
            // The ranking table has 12 rows but shows only one per drawn team, so rows 10 and 11
            // stay hidden.
            Equal(i < 10, row.activeSelf);
            if (i >= 10) continue;
            Equal(teams[i].name, row.GetComponentInChildren<UISprite>().spriteName);
            // Row 0 is the player's row and shows the club name in place of the team code. Every
            // row starts with four zero stats.
            string name = i == 0 ? GameConstants.getClubName() : teams[i].name;
            Equal(new[] { "0", "0", "0", "0", name }, row.GetComponentsInChildren<UILabel>().Select(l => l.text));
        }
        // Only the second team is marked as the current opponent.
        Equal(new[] { teams[1] }, teams.Where(t => t.playing));
        league.nextButtonClicked();
        Host.Step();
        // Next stores the opponent as an index into LeagueTeams and replaces the league menu with
        // the versus screen.
        Equal(teams[1].name, ControllerScript.LeagueTeams[ControllerScript.team2]);
        var versus = Find<SelectEnemyPlayerScript>();
        Equal(teams[1].name, versus.team2Name.text);
        True(league == null);
        versus.backButtonClicked();
        Host.Step();
        // After backing out of the versus screen and pressing next again, the opponent moves on to
        // teams[2]. No step is needed because the opponent is set inside the call.
        Find<LeaguaeLevelsMenuManager>().nextButtonClicked();
        Equal(teams[2].name, GameConstants.leaguaeOppenentTeam);
    }

    [Fact]
    public void LeagueNextAtMatchNineSavesAndBackOpensTheCareerMenu()
    {
        var league = League();
        GameConstants.leaguaeMatchNumber = 9;
        // At match 9, next saves progress and does not open a versus screen.
        league.nextButtonClicked();
        Host.Step();
        True(Find<SelectEnemyPlayerScript>() == null);
        Equal(9, PlayerPrefs.GetInt("leaguaeMatchNumber"));
        league.backButtonClicked();
        Host.Step();
        Equal(MenuManager.MenuState.CAREER_MENU, MenuManager.state);
        True(Opened("CareerMenu") && league == null);
    }

    [Fact]
    public void MatchEndWorldMapWinShowsScoreAndBarsPaysAndUnlocksTheNextCountry()
    {
        GameModeManager.mode = Mode.WORLDMAP;
        GameConstants.selectedCountry = 2;
        ControllerScript.team2 = 1;
        GameStatsScript.ownTeamPasses = 4;
        GameStatsScript.otherTeamPasses = 5;
        var end = End(2, 1, Winner.PLAYER);
        Equal("2 - 1", end.goalLabel.text);
        // The player's side shows GER, while the opponent's name and flag show ARG, with
        // selectedCountry 2 and team2 1.
        Equal(new[] { "GER", "GER", "ARG", "ARG" }, new[] { end.team1Name.text, end.team1flag.spriteName, end.team2Name.text, end.team2flag.spriteName });
        // A world-map win pays 100 on top of the 500 start and unlocks the country after the
        // selected one, America_3.
        Equal(600, Coins());
        True(Unlocked("America_3"));
        // Lifetime stats are saved to PlayerPrefs from the match: one win, the two own goals and
        // the four own passes. The temporary counters are cleared.
        Equal(new[] { 1, 2, 4 }, new[] { "matchesWon", "totalGoals", "totalPasses" }.Select(k => PlayerPrefs.GetInt(k)));
        Equal(0, GameStatsScript.ownTempTeamGoals + GameStatsScript.ownTeamPasses);
        // The bars animate: possession starts near zero and reaches its range only after 90
        // frames.
        True(end.poss.value < 0.1f);
        Steps(90);
        InRange(end.poss.value, 0.55f, 0.58f);
        InRange(end.pass.value, 0.4f, 0.43f);
        InRange(end.attack.value, 2 / 3f, 0.7f);
        // Restart and resume each request a level load, GamePlay and MainMenu respectively.
        end.RestartButtonClicked();
        Equal("GamePlay", Level());
        end.ResumeButtonClicked();
        Equal("MainMenu", Level());
    }

    [Theory]
    [InlineData("America", 8, "Africa")]
    [InlineData("Africa", 8, "Oceania")]
    [InlineData("Oceania", 6, "Asia")]
    [InlineData("Asia", 8, "Europe")]
    public void MatchEndWinOverAContinentsLastCountryUnlocksTheNextContinent(string continent, int last, string next)
    {
        GameModeManager.mode = Mode.WORLDMAP;
        GameConstants.selectedContinent = continent;
        GameConstants.selectedCountry = last;
        End(1, 0, Winner.PLAYER);
        // Beating a continent's last country unlocks the next continent and its first country,
        // e.g. Oceania at country 6 opens Asia and Asia_1. No later country of the beaten
        // continent is unlocked.
        True(Unlocked(next) && Unlocked(next + "_1"));
        False(Unlocked(continent + "_" + (last + 1)));
    }

    [Fact]
    public void MatchEndDailyChallengeCountsPlayedAndWonAndALossPaysNothing()
    {
        GameModeManager.mode = Mode.DAILY_CHALLENGE;
        End(3, 0, Winner.PLAYER);
        // Both results count as played challenges, but only the win counts as won and is paid, so
        // the balance is 600 after two matches.
        var lost = End(0, 2, Winner.AI);
        Equal(1, GameConstants.getTotalWinsChallenges());
        Equal(2, GameConstants.getTotalPlayedChallenges());
        Equal(600, Coins());
        Equal("match loss", lost.winBonusLabel.text);
        lost.EndMatchButtonClicked();
        Equal("MainMenu", Level());
    }

    [Fact]
    public void TutorialPromptsEachMoveInTurnAndCloseUnlocksIt()
    {
        var tutorial = Scenes.TutorialMenu().GetComponent<TutorialMenuManager>();
        // WakeScene is called without the extra frame that Wake adds, so the frame counts below
        // start from zero.
        Host.WakeScene();
        var prompt = tutorial.instructionLabel.GetComponent<UILocalize>();
        // A correct move shows "Great!!!" at once and keeps it on screen for at least 60 frames.
        // By 180 frames after the move, the next prompt key is set and its control is shown.
        void Move(string move, string next, GameObject shown)
        {
            tutorial.gameObject.SendMessage(move);
            Equal("Great!!!", prompt.key);
            Steps(60);
            Equal("Great!!!", tutorial.instructionLabel.text);
            Steps(120);
            Equal(next, prompt.key);
            True(shown.activeSelf);
        }
        // The jab button appears on frame 360: it is still hidden after 359 steps and shown after
        // one more.
        Steps(359);
        False(tutorial.leftJabButton.activeSelf);
        Host.Step();
        True(tutorial.leftJabButton.activeSelf);
        // A move made out of turn changes nothing, and the prompt stays on the jab.
        tutorial.gameObject.SendMessage("upperCutLeftPerformed");
        Equal("Tap, To Perform Jab!", prompt.key);
        Move("jabPerformed", "Tap, To Perform Cross!", tutorial.crossButton);
        tutorial.gameObject.SendMessage("upperCutRightPerformed");
        Equal("Tap, To Perform Cross!", prompt.key);
        Move("crossPerformed", "Swipe, To Perform Upper Cut Left!", tutorial.upperCutLeftWidget);
        Move("upperCutLeftPerformed", "Swipe, To Perform Upper Cut Right!", tutorial.upperCutRightWidget);
        Move("upperCutRightPerformed", "Thats it for NOW !!!", tutorial.rightActionButton);
        // After the last move, the prompt changes again 180 frames later and the close button
        // appears.
        Steps(180);
        Equal("Do some practice and get your hands on", prompt.key);
        True(tutorial.closeButton.activeSelf);
        GameObject panel = tutorial.instructionLabel.transform.parent.gameObject;
        // The instruction panel likewise hides on its 360th frame.
        Steps(359);
        True(panel.activeSelf);
        Host.Step();
        False(panel.activeSelf);
        tutorial.closeButtonCliced();
        Host.Step();
        // Closing unlocks "Tutorial" and then loads MainMenu.
        True(Unlocked("Tutorial"));
        Equal("MainMenu", Level());
        True(tutorial == null);
    }

    [Fact]
    public void KnockoutDrawsFourTopNineOpponentsNotThePlayersAndResets()
    {
        // The club is set through PlayerPrefs and reloaded, so the draw knows the player's team.
        PlayerPrefs.SetString("clubName", "FRA");
        GameConstants.loadMySelectedTeam();
        // The candidates are the first nine top international teams, minus the player's FRA.
        var others = ControllerScript.getArrayOfTopInternationalTeams.Take(9).Where(t => t != "FRA");
        for (int run = 0; run < 200; run++)
        {
            // Each of the 200 runs resets before drawing. Setting the match number to 3 afterwards
            // gives the next reset non-zero state to clear. Four drawn teams that all appear among
            // the distinct candidates also rule out duplicates and the player's club.
            GameModeManager.tournamentQuitAndResetStaticVariables();
            GameModeManager.tournamentRandomTeamSelection();
            Equal(4, GameModeManager.tornamentPlayingTeams.Cast<string>().Intersect(others).Count());
            Equal(4, GameModeManager.tornamentPlayingTeams.Count);
            GameModeManager.tournamentMatchNumber = 3;
        }
        GameModeManager.tournamentQuitAndResetStaticVariables();
        Equal(0, GameModeManager.tournamentMatchNumber + GameModeManager.tornamentPlayingTeams.Count);
    }

    [Fact]
    public void KnockoutRoundsHaveTheirTitlesAndSkillRanges()
    {
        string[] titles = { "Qualifying", "First Round", "Semi Final", "Final" };
        for (int round = 0; round < 4; round++)
        {
            Equal(titles[round], GameModeManager.tournamentMatchTitle(round));
            // Three hundred random draws are expected to hit every percentage in the round's range
            // of nine values starting at 60 + 10 × round, e.g. round 2 gives "80%" to "88%".
            var shown = Enumerable.Range(0, 300).Select(_ => GameModeManager.tournamentTeamsSkillLevelPercentage(round)).Distinct();
            // Both sides are sorted as strings, which orders them correctly because every value
            // has two digits. Distinct makes this an exact set match, so any value outside the
            // range fails the assertion.
            Equal(Enumerable.Range(60 + 10 * round, 9).Select(p => p + "%").OrderBy(s => s), shown.OrderBy(s => s));
        }
    }
}

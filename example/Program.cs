/*
 * Drives one scripted session: it clears the host, registers the prefabs, builds the header and
 * world map, wakes and steps them, and taps a continent and then a team as a player would. It then
 * raises the match time on the versus screen, starts the match, and builds a pitch with the
 * vertical axis held. It hands the ball to the controlled player, and finally fills in match
 * statistics before waking the match-end menu. State passes between the stages through statics
 * such as GameModeManager.mode, ControllerScript.team2 and GameStatsScript, so each stage sets
 * them before the builder whose scripts read them.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for a short walk through the game. It builds the objects a scene
/// holds, wakes them, steps frames and presses the buttons a player would, then prints what the
/// scripts show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Scenes.RegisterPrefabs();

        Console.WriteLine("== World map ==");
        // The mode is set before the menus are built and woken, since
        // ControllerScript.getTeamNameInt picks its team list from it.
        GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
        HeaderMenuListener header = Scenes.Header();
        Scenes.UI();
        WorldMapMenuListener map = Scenes.WorldMapMenu().GetComponent<WorldMapMenuListener>();
        Host.WakeScene();
        Host.Step();
        Console.WriteLine("coins: " + header.coinsLabel.text + ", team: " + header.playerName.text + ", flag: " + header.flag.spriteName);
        Console.WriteLine("unlocked continents: " + string.Join(", ", map.continentLocks.Where(l => !l.activeSelf).Select(l => l.transform.parent.name)));

        // continentLocks follow Scenes.Continents, so the parent at index 0 is the America button.
        map.SelectContinent(map.continentLocks[0].transform.parent.gameObject);
        Host.Step();
        Console.WriteLine("tapped America; teams: " + string.Join(", ", map.regionTeams.Where(t => t.activeSelf)
            .Select((t, i) => t.GetComponentInChildren<UILabel>().text + (map.teamLocks[i].activeSelf ? " (locked)" : ""))));

        map.SelectCountry(map.regionTeams[0]);
        Host.Step();
        // No reference to the versus menu is kept here, so it is looked up in the scene after the
        // step.
        SelectEnemyPlayerScript versus = (SelectEnemyPlayerScript)UnityEngine.Object.FindObjectOfType(typeof(SelectEnemyPlayerScript));
        Console.WriteLine("== Versus ==");
        Console.WriteLine(versus.team1Name.text + " vs " + versus.team2Name.text + ": own skill " + versus.ownSkillsLabel.text + ", opponent skill " + versus.opponentSkillsLabel.text + ", match time " + versus.timeLabel.text);
        versus.increaseTime();
        Console.WriteLine("match time raised to " + versus.timeLabel.text);
        versus.startMatchButtonClicked();
        Host.Step();
        Console.WriteLine("start match: opponent index " + ControllerScript.team2 + ", scene now holds " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.name)));

        Console.WriteLine("== Pitch ==");
        ControllerScript.LoadGamePlayScene();
        Host.Step();
        Scenes.Pitch pitch = Scenes.BuildPitch();
        // Set before waking, since nothing in CoreGame moves the state past its default
        // START_TIME.
        pitch.core.state = CoreGame.InGameState.PLAYING;
        Host.WakeScene();
        Host.SetAxis("Vertical", 1);
        for (int i = 0; i < 30; i++) Host.Step();
        // First throws unless an opponent is already in STOLE_BALL after these thirty frames.
        Console.WriteLine("controlled player: " + pitch.ball.inputPlayer.name + " (" + pitch.ball.inputPlayer.GetComponent<Player>().GetState() + "), chasing opponent: "
            + pitch.opponents.First(o => o.GetState() == Player.Player_State.STOLE_BALL).name + ", ball owner: " + (pitch.ball.owner ? pitch.ball.owner.name : "none"));
        // The kick-off hands the ball to the controlled player, as the player's movement (not
        // here) would on reaching it.
        pitch.ball.owner = pitch.ball.inputPlayer;
        for (int i = 0; i < 30; i++) Host.Step();
        Console.WriteLine("after the kick-off to " + pitch.ball.owner.name + ": ball at " + pitch.ball.transform.position + ", carrier's capsule height "
            + pitch.ball.owner.GetComponent<CapsuleCollider>().height + ", camera at " + pitch.camera.transform.position);

        Console.WriteLine("== Match end ==");
        ControllerScript.LoadMainMenuScene();
        Host.Step();
        // The statistics and the winner are set before the match-end menu is built and woken, so
        // that its scripts can read them.
        GameStatsScript.ownTempTeamGoals = 2;
        GameStatsScript.otherTempTeamGoals = 1;
        GameStatsScript.ownTeamPasses = 12;
        GameStatsScript.otherTeamPasses = 9;
        GameConstants.winner = GameConstants.Winner.PLAYER;
        MatchEndMenuScript end = Scenes.MatchEndMenu().GetComponent<MatchEndMenuScript>();
        Host.WakeScene();
        for (int i = 0; i < 90; i++) Host.Step();
        Console.WriteLine(end.team1Name.text + " " + end.goalLabel.text + " " + end.team2Name.text + ": " + end.winBonusLabel.text + " " + end.coinLabel.text
            + ", coins now " + GameConstants.getCoins() + ", America_2 unlocked: " + GameConstants.isItemUnlocked("America_2"));
    }
}

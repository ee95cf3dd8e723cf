/// <summary>
/// One row of the league table.
/// </summary>
public class leaguaeTeam
{
    public string name;
    public int pointss, matchNumber, win, lose, draw;
    public bool alreadyPlayedWithHost, playing;

    /// <summary>
    /// The arguments come in a different order from the field declarations: alreadyPlayedWithHost
    /// is fourth, between matchNumber and win, so callers pass win, lose and draw after it.
    /// </summary>
    public leaguaeTeam(string name, int pointss, int matchNumber, bool alreadyPlayedWithHost, int win, int lose, int draw, bool playing)
    {
        this.name = name;
        this.pointss = pointss;
        this.matchNumber = matchNumber;
        this.alreadyPlayedWithHost = alreadyPlayedWithHost;
        this.win = win;
        this.lose = lose;
        this.draw = draw;
        this.playing = playing;
    }
}

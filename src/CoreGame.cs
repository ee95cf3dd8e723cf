using UnityEngine;

/// <summary>
/// The match's state and teams, on the main camera beside Camera_Script. The match flow that moves
/// between states is not here; the scene sets the state.
/// </summary>
public class CoreGame : MonoBehaviour
{
    public enum InGameState
    {
        START_TIME,
        PREPARE_TO_KICK_OFF,
        KICK_OFF,
        PLAYING,
        GOAL,
        BREAK_TIME,
        GOAL_KICK_RUNNING,
        GOAL_KICK_KICKING,
        CORNER_CHASING,
        CORNER_DOING,
        THROW_IN_CHASING,
        THROW_IN_DOING
    }

    public InGameState state;
    public GameObject[] players;
    public GameObject[] opponents;
    public GameObject candidateToThrowIn;
    public GameObject lastTouched;
    public bool scoredbyvisiting, scoredbylocal, isHalfTime;
    public ScorerTime scorerTime = new ScorerTime();

    void Awake()
    {
        players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
        opponents = GameObject.FindGameObjectsWithTag("OponentTeam");
    }

    public InGameState GetState()
    {
        return state;
    }

    /// <summary>
    /// True while that keeper is diving.
    /// </summary>
    public bool CheckIfGKisFlying(GoalKeeper keeper)
    {
        return keeper.GetState() == GoalKeeper.GoalKeeper_State.DIVE_LEFT || keeper.GetState() == GoalKeeper.GoalKeeper_State.DIVE_RIGHT;
    }
}

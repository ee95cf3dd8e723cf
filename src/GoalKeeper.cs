using UnityEngine;

/// <summary>
/// A keeper's state and home position.
/// </summary>
public class GoalKeeper : MonoBehaviour
{
    public enum GoalKeeper_State
    {
        GO_ORIGIN_GOALKEEPER,
        PASS_HAND,
        DIVE_LEFT,
        DIVE_RIGHT
    }

    GoalKeeper_State state;
    /// <summary>
    /// Where the keeper stood when it woke.
    /// </summary>
    public Vector3 initial_Position;
    public Transform hand_bone;

    void Awake()
    {
        initial_Position = transform.position;
    }

    public GoalKeeper_State GetState()
    {
        return state;
    }

    public void SetState(GoalKeeper_State newState)
    {
        state = newState;
    }
}

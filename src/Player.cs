using UnityEngine;

/// <summary>
/// An outfield player's state, as the ball and the camera read and set it.
/// </summary>
public class Player : MonoBehaviour
{
    public enum Player_State
    {
        MOVE_AUTOMATIC,
        CONTROLLING,
        STOLE_BALL,
        PASSING,
        SHOOTING,
        PICK_BALL,
        CHANGE_DIRECTION,
        TACKLE,
        WAITING_FOR_PASS
    }

    Player_State state;
    public bool temporallyUnselectable;
    public float currentAcceleration;
    /// <summary>
    /// Where the ball sits during a hand action.
    /// </summary>
    public Transform nodeBall;
    public float originalCapsuleHeight;

    void Awake()
    {
        originalCapsuleHeight = GetComponent<CapsuleCollider>().height;
    }

    public Player_State GetState()
    {
        return state;
    }

    public void SetState(Player_State newState)
    {
        state = newState;
    }
}

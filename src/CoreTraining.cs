using UnityEngine;

/// <summary>
/// The training pitch's state and its players.
/// </summary>
public class CoreTraining : MonoBehaviour
{
    public enum InGameState
    {
        PLAYING
    }

    public InGameState state;
    public GameObject[] players;

    void Awake()
    {
        players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
    }

    public InGameState GetState()
    {
        return state;
    }
}

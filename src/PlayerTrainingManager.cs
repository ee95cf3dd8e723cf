using UnityEngine;

/// <summary>
/// Runs the training drills; a finished drill waits for the ball to be brought back.
/// </summary>
public class PlayerTrainingManager : MonoBehaviour
{
    public enum TrainingStates
    {
        PLAYING,
        FINISHED
    }

    public static PlayerTrainingManager instance;
    public static TrainingStates state;
    public int collectedBalls;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Counts the ball brought back and starts the next drill, so it counts once per drill.
    /// </summary>
    public void collectedBall()
    {
        collectedBalls++;
        state = TrainingStates.PLAYING;
    }
}

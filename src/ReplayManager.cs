using UnityEngine;

/// <summary>
/// Flags whether the replay is recording.
/// </summary>
public class ReplayManager : MonoBehaviour
{
    public static bool isRecording;

    public static void stopRecording()
    {
        isRecording = false;
    }
}

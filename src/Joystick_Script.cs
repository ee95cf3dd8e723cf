using UnityEngine;

/// <summary>
/// The on-screen stick, found by its "joystick" tag.
/// </summary>
public class Joystick_Script : MonoBehaviour
{
}

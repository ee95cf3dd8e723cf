using UnityEngine;

/// <summary>
/// The marker under the controlled player; it turns about y.
/// </summary>
public class RotateSelector : MonoBehaviour
{
    public Player player;

    void Update()
    {
        transform.Rotate(0, 90 * Time.deltaTime, 0);
    }
}

using UnityEngine;

/// <summary>
/// Removes its own object on the first Start.
/// </summary>
public class DestroySelf : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;

/// <summary>
/// Counts its label's text up from 0 to endingValue over about a second.
/// </summary>
public class NGUICountingLabelScript : MonoBehaviour
{
    public int endingValue;
    float currentValue;

    void Update()
    {
        if (currentValue < endingValue)
        {
            currentValue = Mathf.Min(endingValue, currentValue + Mathf.Max(1, endingValue * Time.deltaTime));
            GetComponent<UILabel>().text = "" + (int)currentValue;
        }
    }
}

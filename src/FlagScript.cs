using UnityEngine;

/// <summary>
/// The two flags of the match; the versus screen refreshes them through share.
/// </summary>
public class FlagScript : MonoBehaviour
{
    public static FlagScript share;
    public UISprite team1Flag, team2Flag;

    void Awake()
    {
        share = this;
    }

    void Start()
    {
        updateFlags();
    }

    public void updateFlags()
    {
        team1Flag.spriteName = ControllerScript.team1Name;
        team2Flag.spriteName = ControllerScript.team2Name;
    }
}

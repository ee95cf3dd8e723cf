/// <summary>
/// The request handed to the ad controller by ChangeState.
/// </summary>
public class AdConstants
{
    public enum States
    {
        OnPause,
        OnRewarded,
        OnMoreGames
    }

    public static States currentState;
}

/// <summary>
/// The match clock.
/// </summary>
public class ScorerTime
{
    /// <summary>
    /// Seconds played.
    /// </summary>
    public float timeMatch;
}

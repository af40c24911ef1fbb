/// <summary>
/// The ball speed a level is set to.
/// </summary>
public enum BallSpeed
{
    NORMAL
}

/// <summary>
/// What a tap does to the ball in a level; BallController adds the matching actions.
/// </summary>
public enum BallControllType
{
    GRAVITY_RIGHT,
    GRAVITY_LEFT,
    REVERSE_GRAVITY_RIGHT,
    REVERSE_GRAVITY_LEFT,
    SMASH,
    HANGING
}

/// <summary>
/// How a level's limitedTime counts: one countdown for the round, a countdown restarted on each
/// basket, or no timer.
/// </summary>
public enum TimeType
{
    TOTAL,
    PER_BASKET,
    INFINITY
}

/// <summary>
/// The name shown over the hoop for a perfect streak of that length; six and more show the last.
/// </summary>
public enum PerfectScoreType
{
    Perfect = 1,
    Double = 2,
    Triple = 3,
    Super = 4,
    Amazing = 5,
    Unstoppable = 6
}

/// <summary>
/// How a round ended; PopupEndGame shows the title of that type.
/// </summary>
public enum EndGameType
{
    WIN,
    MISSION_FAILED,
    TIME_OUT
}

/// <summary>
/// The sounds BasketSoundManager plays, each with its own clip.
/// </summary>
public enum SoundType
{
    PERFECT,
    GOAL,
    BOUNCE,
    REWARD
}

/// <summary>
/// How a popup comes and goes; PopupManager.GetAnimationsByType gives the animation of each.
/// </summary>
public enum AnimationType
{
    NONE,
    SCALE
}

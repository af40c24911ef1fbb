/// <summary>
/// How the hoops of a level move once they have entered: NORMAL and HANGING_MODE stay still, CRAZY
/// jumps between random points of its bound, MOVING goes up and down.
/// </summary>
public enum HoopType
{
    NORMAL,
    CRAZY,
    HANGING_MODE,
    MOVING
}

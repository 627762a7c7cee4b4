/// <summary>
/// Action rune data tagged with an integer Type given at construction. BigSize stays 0 until a
/// caller sets it.
/// </summary>
public class AppointAction : ActionRuneDataBase
{
    private int type;
    private int bigSize;

    public AppointAction(int id, int type) : base(id)
    {
        Type = type;
    }

    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    public int BigSize
    {
        get { return bigSize; }
        set { bigSize = value; }
    }
}

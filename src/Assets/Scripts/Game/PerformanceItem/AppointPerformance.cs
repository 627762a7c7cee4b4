/// <summary>
/// Performance rune data carrying one integer Type, set at construction and changeable afterward.
/// </summary>
public class AppointPerformance : PerformanceRuneDataBase
{
    private int type;

    public AppointPerformance(int type)
    {
        Type = type;
    }

    public int Type
    {
        get { return type; }
        set { type = value; }
    }
}

/// <summary>
/// Read-only record of a PointerType with a speed and a distance, set once in the constructor;
/// speed and distance default to zero.
/// </summary>
public class PointerDt
{
    protected PointerType _type;
    protected float _speed;
    protected float _distance;

    public PointerType Type
    {
        get { return _type; }
    }

    public float Speed
    {
        get { return _speed; }
    }

    public float Distance
    {
        get { return _distance; }
    }

    public PointerDt(PointerType type, float speed = 0, float distance = 0)
    {
        _type = type;
        _speed = speed;
        _distance = distance;
    }
}

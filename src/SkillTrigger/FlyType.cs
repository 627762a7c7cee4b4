/// <summary>
/// Kinds of flight path, implicitly numbered 0 to 11 in order.
/// </summary>
public enum FlyType
{
    Line,
    Multiple,
    Curve,
    Around,
    Follow,
    SLine,
    ReflectLine,
    ReflectFollow,
    Reflect,
    CurveAngle,
    DropDown,
    DropFollow,
}

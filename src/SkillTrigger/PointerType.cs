/// <summary>
/// Ways a skill is pointed, with fixed values 0 to 3.
/// </summary>
public enum PointerType
{
    Fly = 0,
    SelfArea = 1,
    TargetArea = 2,
    Appoint = 3,
}

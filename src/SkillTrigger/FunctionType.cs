/// <summary>
/// Marks a skill as damage, 0, or function, 1.
/// </summary>
public enum FunctionType
{
    Damage = 0,
    Function = 1,
}

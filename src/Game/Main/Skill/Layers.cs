//角色所在的物理层
public static class Layers
{
    public const int Player = 12;
    public const int NoBlow = 17;
    public const int HitFly = 19;
    public const int HitUp = 20;

    public enum Value
    {
        /// <summary>
        /// It shares the value 20 with HitUp, so both name the same layer.
        /// </summary>
        SupperAIPlayer = 20,
    }
}

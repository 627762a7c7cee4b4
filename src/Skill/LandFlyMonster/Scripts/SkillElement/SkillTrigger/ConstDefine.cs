/// <summary>
/// One shared constant: the layer number used as ground, 18.
/// </summary>
public static class ConstDefine
{
    public const int Layer_Ground = 18;
}

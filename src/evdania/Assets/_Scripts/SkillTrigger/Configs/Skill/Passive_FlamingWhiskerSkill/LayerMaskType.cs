/// <summary>
/// Layer numbers 12, 19 and 20, the same as BodyLayers.
/// </summary>
public enum LayerMaskType
{
    Role = 12,
    SelfRole = 19,
    SelfTrigger = 20,
}

/// <summary>
/// Colors for DebugGame; Null means plain text, and the others wrap the message in rich-text tags.
/// </summary>
public enum DebugColor
{
    Null,
    Red,
    Green,
    Blue,
    Yellow,
    Cyan,
    Orange,
    Purple,
    Custom_PurplePlus,
}

/// <summary>
/// Room kinds whose implicit values run from 0 to 2 in declaration order.
/// </summary>
public enum RoomType
{
    NumeralSolo,
    BlateSolo,
    BlateEndless,
}

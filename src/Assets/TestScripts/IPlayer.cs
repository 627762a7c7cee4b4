/// <summary>
/// Marker interface with no members, so implementers need provide nothing.
/// </summary>
public interface IPlayer
{
}

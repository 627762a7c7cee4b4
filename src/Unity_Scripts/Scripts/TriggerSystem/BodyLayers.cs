//受击层
public enum BodyLayers
{
    /// <summary>
    /// Same numbers as BodyNormal, BodyMiddle and BodyDefault in BodyBips.
    /// </summary>
    Player = 12,
    PlayerHit = 19,
    Character = 20,
}

//特效挂点；BodyNormal/BodyMiddle/BodyDefault 同时是受击层
public enum BodyBips
{
    None = 0,
    BodyEffectRoot = 1,
    BodySurroundRoot = 2,
    Foot = 3,
    Hand = 4,
    Body = 0,
    Top = 6,
    Head = 7,
    /// <summary>
    /// 12, 19 and 20 are the same numbers as the three members of BodyLayers.
    /// </summary>
    BodyNormal = 12,
    BodyMiddle = 19,
    BodyDefault = 20,
}

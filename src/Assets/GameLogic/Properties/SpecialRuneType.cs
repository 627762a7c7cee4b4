/// <summary>
/// Values start at 1, so a default-initialized field holds 0, which names no rune.
/// </summary>
public enum SpecialRuneType
{
    Jump = 1,           //“跳跃”特殊符卡
    Sprint = 2,         //“冲刺”特殊符卡
    Control = 3,        //“支配”特殊符卡
    Shield = 4,         //“护盾”特殊符卡
    Landmine = 5,       //“地雷”特殊符卡
    MutipleShot = 6,    //“多重射击”特殊符卡
}

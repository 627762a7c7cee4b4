/// <summary>
/// Values start at 1, so zero names no effect. Every member is explicit, so inserting one renumbers
/// nothing.
/// </summary>
public enum TalentEffectType   //天赋加成， 其中前六种为独立加成， 属性加成相互独立。 攻击， 生命增加， 速度增加， 防御增加为父脚本继承。
{
    HpMax   =  1,               //人物最大生命值增加
    Attack  = 2,                //人物攻击力增加
    Heal    = 3,                //人物生命恢复增加
    Gold    = 4,                //人物所得金币增加
    Speed   = 5,                //人物速度的增加  
    Defense = 6,                //人物防御力增加  （属性都已经完成）
    WeaponAttrPer = 7,          //武器属性加成增加
    ArmorAttrPer = 8,       //护甲属性加成增加
    JewelryAttrPer = 9,     //饰品属性加成增加
}

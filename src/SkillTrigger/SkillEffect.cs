/*
 * Plain data for one buff: target side, timing, value scaling, chance, stack cap and effect
 * visuals.
 */
using UnityEngine;

//技能效果（buff）配置，命中或施放时按目标加到角色身上
public class SkillEffect
{
    public enum BuffTargetType
    {
        Atker = 0,
        Beattacker = 1,
    }

    public string skillId;
    public string shoterID;
    public SkillEffectType effectType;
    public BuffTargetType buffTarget;
    public float effectInterval;
    public float effectTime;
    public float effectDis;
    public DamageType damageType;
    public float effectValue;
    public float buffProbability;
    public string FxName;
    public float FxScale;
    public BodyBips BipType;
    public int SuperpositionMax;
    public string ObjStr;
    public bool ForceAdd;
    public bool AddOffset;
    public Vector3 targetPos;
    public GameObject SourceFx;

    /// <summary>
    /// Shallow copy: value fields such as targetPos are duplicated, while SourceFx still points to
    /// the same object.
    /// </summary>
    public SkillEffect CopyFrom()
    {
        return (SkillEffect)MemberwiseClone();
    }
}

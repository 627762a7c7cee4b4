/*
 * Holds one skill's runtime data. The full constructor stores the buff source, pointer and effect
 * data, then seeds the Init* base values from the pointer's Distance and Speed and the effect's
 * FxScale. Next it builds StartBuffList from function buffs, and fills BuffList from damage buffs
 * when the type is FunctionType.Damage. Finally it copies the base values into the live Damage,
 * Distance, Speed and FxScale fields. Each buff builder combines a ready-made SkillEffect array on
 * BuffRuneData with entries parsed from parallel '|'-separated strings, one per position.
 * SetCameraShake fills the cast, fire and hit shakes separately.
 */
using System;
using System.Collections.Generic;

public class RuneSkillData : RuneData
{
    /// <summary>
    /// Members are numbered from 1, so a default value of 0 matches no member. That is why
    /// SearchType is given MinDis explicitly.
    /// </summary>
    public enum SearchEnemyType
    {
        MinDis = 1,     //最近距离攻击
        MaxDis,         //最远距离攻击
        MinHp,          //最小血量
        MaxHp,          //最大血量
        Random,         //随机
        MinHpPercent,  //生命百分比 最小
    }

    public CamShakeItem CastShake { get; private set; }
    public CamShakeItem HitShake { get; private set; }
    public CamShakeItem FireShake { get; private set; }

    public SearchEnemyType SearchType = SearchEnemyType.MinDis;
    /// <summary>
    /// 技能效果
    /// </summary>
    private readonly List<SkillEffect> _buffList = new List<SkillEffect>();

    public DamageType DamageType;
    public float Damage;
    public float CD;
    public float FxScale;
    public float Distance;
    public float Duration;
    public float Speed;

    /// <summary>
    /// 技能效果开始-----datable配置时用的
    /// </summary>
    private SkillEffect[] _startBuffList;

    /// <summary>
    /// 技能效果开始
    /// </summary>
    public SkillEffect[] StartBuffList
    {
        get { return _startBuffList; }
    }

    /// <summary>
    /// 效果列表
    /// </summary>
    public List<SkillEffect> BuffList
    {
        // Returns the live list, which GetBuffList appends to and never clears.
        get { return _buffList; }
    }

    /// <summary>
    /// Base values set by the constructor. GetFinalProperty copies them into Damage, Distance,
    /// Speed and FxScale, while the constructor copies InitCD to CD directly.
    /// </summary>
    public float InitDamage;
    public float InitCD;
    public float InitCritical = 0;
    public float InitFxScale;
    public float InitDistance;
    public float InitSpeed;

    private string _skillId;
    private PointerDt _pointerDt;

    public float PointerWidth;

    private FunctionType _functionType;

    private BuffRuneData _buffRuneData;

    /// <summary>
    /// 是否无视初始与冷却时间随机的技能
    /// </summary>
    public bool IgnoreInitCd = false;

    public BuffRuneData BuffRuneData
    {
        get { return _buffRuneData; }
    }

    private RuneFxData _runeFxData;
    private RuneSkillProperty _property;

    public RuneFxData RuneFxData
    {
        get { return _runeFxData; }
    }

    public string SkillId
    {
        get { return _skillId; }
    }

    public RuneSkillProperty Property
    {
        get { return _property; }
    }

    public FunctionType FunctionType
    {
        get { return _functionType; }
    }

    /// <summary>
    /// None of the builders run here, so StartBuffList stays null, BuffList stays empty, and the
    /// remaining fields keep their declaration defaults.
    /// </summary>
    public RuneSkillData()
    {
    }

    public RuneSkillData(string skillId, BuffRuneData buffRune, FunctionType functionType, DamageType damageType,
        float damage, float cd, PointerDt pointerDt, RuneFxData fxDt)
    {
        _skillId = skillId;
        _buffRuneData = buffRune;
        _functionType = functionType;
        _pointerDt = pointerDt;
        _runeFxData = fxDt;
        InitDistance = _pointerDt.Distance;
        InitSpeed = _pointerDt.Speed;
        InitFxScale = fxDt.FxScale;
        DamageType = damageType;
        Damage = damage;
        InitDamage = Damage;
        InitCD = cd;
        CD = cd;
        // Order matters. The builders read _buffRuneData and _functionType, which must be assigned
        // first, and GetFinalProperty must follow the Init* assignments it copies.
        GetStartBuffList();
        GetBuffList();
        GetFinalProperty();
    }

    /// <summary>
    /// Builds StartBuffList from the ready-made FunctionBuff array plus one SkillEffect per
    /// non-empty entry of Function_BuffType. A parsed entry is kept only when its target parses to
    /// 0. For example, types "3|5" with targets "0|1" yield only the type-3 effect.
    /// </summary>
    void GetStartBuffList()
    {
        //功能buff
        var functionTypes = new string[] {};
        var functionTargets = new string[] {};
        var functionTimes = new string[] {};
        var functionIntervals = new string[] {};
        var functionDamageTypes = new string[] {};
        var functionValues = new string[] {};
        var functionProbabilitys = new string[] { };
        var functionFxNames = new string[] { };
        var functionSuperposition = new string[] { };

        List<SkillEffect> skillEffectList = new List<SkillEffect>();

        if (_buffRuneData != null && skillEffectList != null)
        {
            #region 功能buff

            if (_buffRuneData.FunctionBuff != null)
                skillEffectList.AddRange(_buffRuneData.FunctionBuff);

            // The nine strings are split on '|' and indexed by the same i. Each must have at least
            // as many segments as Function_BuffType, or the loop throws IndexOutOfRangeException.
            functionTypes = _buffRuneData.Function_BuffType.Split('|');
            functionProbabilitys = _buffRuneData.Function_BuffProbability.Split('|');
            functionTargets = _buffRuneData.Function_BuffTarget.Split('|');
            functionTimes = _buffRuneData.Function_BuffTime.Split('|');
            functionIntervals = _buffRuneData.Function_BuffInterval.Split('|');
            functionDamageTypes = _buffRuneData.Function_BuffDamageType.Split('|');
            functionValues = _buffRuneData.Function_BuffValue.Split('|');
            functionFxNames = _buffRuneData.Function_FxName.Split('|');
            functionSuperposition = _buffRuneData.Function_Superposition.Split('|');

            for (int i = 0; i < functionTypes.Length; i++)
            {
                // An empty segment is skipped rather than parsed as type 0. Such a segment can
                // come from a trailing '|' or from an empty string, which splits into one empty
                // segment.
                if (functionTypes[i].Equals("")) continue;
                if (ValueParseTool.ToInt(functionTargets[i]) == 0)
                {
                    var damager = new SkillEffect();
                    damager.skillId = _skillId; //所属技能ID
                    damager.effectType = (SkillEffectType)ValueParseTool.ToInt(functionTypes[i]); //效果类型
                    damager.buffTarget = (SkillEffect.BuffTargetType)ValueParseTool.ToInt(functionTargets[i]);
                    damager.effectInterval = ValueParseTool.ToFloat(functionIntervals[i]); //效果产生时间间隔
                    damager.effectTime = ValueParseTool.ToFloat(functionTimes[i]); //效果持续时间
                    // The radius is fixed at 4 for every parsed effect and is not read from the
                    // data.
                    damager.effectDis = 4; //发动效果半径
                    damager.damageType = (DamageType)ValueParseTool.ToInt(functionDamageTypes[i]); //伤害类型
                    damager.effectValue = ValueParseTool.ToFloat(functionValues[i]); //效果值
                    damager.buffProbability = ValueParseTool.ToFloat(functionProbabilitys[i]);
                    damager.FxName = functionFxNames[i];
                    damager.SuperpositionMax = ValueParseTool.ToInt(functionSuperposition[i]);
                    skillEffectList.Add(damager);
                }
            }

            #endregion
        }

        // When _buffRuneData is null, the result is an empty array, not null.
        _startBuffList = skillEffectList.ToArray();
    }

    /// <summary>
    /// Public and additive: each call appends the DamageBuff array and the parsed damage entries to
    /// BuffList again, so a call after construction duplicates them. Does nothing unless the skill
    /// is FunctionType.Damage.
    /// </summary>
    public void GetBuffList()
    {
        var damageTypes = new string[] {};
        var damageTargets = new string[] {};
        var damageTimes = new string[] {};
        var damageIntervals = new string[] {};
        var damageDamageTypes = new string[] {};
        var damageValues = new string[] {};
        var damageProbabilitys = new string[] { };
        var damageFxNames = new string[] { };

        var damageSuperposition = new string[] { };

        if (_buffRuneData != null && _functionType == FunctionType.Damage)
        {
            if (_buffRuneData.DamageBuff != null)
                _buffList.AddRange(_buffRuneData.DamageBuff);

            #region 伤害buff

            // Uses the same parallel-string layout as the function buffs, but keeps every
            // non-empty type regardless of its target.
            damageTypes = _buffRuneData.Damage_BuffType.Split('|');
            damageProbabilitys = _buffRuneData.Damage_BuffProbability.Split('|');
            damageTargets = _buffRuneData.Damage_BuffTarget.Split('|');
            damageTimes = _buffRuneData.Damage_BuffTime.Split('|');
            damageIntervals = _buffRuneData.Damage_BuffInterval.Split('|');
            damageDamageTypes = _buffRuneData.Damage_BuffDamageType.Split('|');
            damageValues = _buffRuneData.Damage_BuffValue.Split('|');
            damageFxNames = _buffRuneData.Damage_FxName.Split('|');
            damageSuperposition = _buffRuneData.Damage_Superposition.Split('|');

            if (damageTypes != null && damageTypes.Length > 0)
            {
                for (int i = 0; i < damageTypes.Length; i++)
                {
                    if (damageTypes[i].Equals("")) continue;

                    var damager = new SkillEffect();
                    damager.skillId = _skillId; //所属技能ID
                    damager.effectType = (SkillEffectType)ValueParseTool.ToInt(damageTypes[i]); //效果类型
                    damager.buffTarget = (SkillEffect.BuffTargetType)ValueParseTool.ToInt(damageTargets[i]);
                    damager.effectInterval = ValueParseTool.ToFloat(damageIntervals[i]); //效果产生时间间隔
                    damager.effectTime = ValueParseTool.ToFloat(damageTimes[i]); //效果持续时间
                    damager.effectDis = 4; //发动效果半径--------配置时没用到
                    damager.damageType = (DamageType)ValueParseTool.ToInt(damageDamageTypes[i]); //伤害类型
                    damager.effectValue = ValueParseTool.ToFloat(damageValues[i]); //效果值
                    damager.buffProbability = ValueParseTool.ToFloat(damageProbabilitys[i]);
                    damager.FxName = damageFxNames[i];
                    damager.SuperpositionMax = ValueParseTool.ToInt(damageSuperposition[i]);
                    _buffList.Add(damager);
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Duration and CD are not touched here. CD is set in the constructor, and Duration has no base
    /// value.
    /// </summary>
    void GetFinalProperty()
    {
        Damage = InitDamage;
        Distance = InitDistance;
        Speed = InitSpeed;
        FxScale = InitFxScale;
    }

    /// <summary>
    /// CamShakeItem takes duration before power, the reverse of this method's parameter order. Each
    /// call replaces the earlier item for that shake type, and a type other than Cast, Fire or Hit
    /// changes nothing.
    /// </summary>
    public void SetCameraShake(GameCamera.SkillShakeType type, float delay, float power, float duration)
    {
        switch (type)
        {
            case GameCamera.SkillShakeType.Cast:
                CastShake = new CamShakeItem(type, delay, duration, power);
                break;
            case GameCamera.SkillShakeType.Fire:
                FireShake = new CamShakeItem(type, delay, duration, power);
                break;
            case GameCamera.SkillShakeType.Hit:
                HitShake = new CamShakeItem(type, delay, duration, power);
                break;
        }
    }
}

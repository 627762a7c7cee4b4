//符文技能的buff配置：功能buff（施放时）与伤害buff（命中时），可给对象或按列拆分的字符串
public class BuffRuneData
{
    /// <summary>
    /// Object form of both buffs; each stays null until its matching setter runs.
    /// </summary>
    public SkillEffect[] FunctionBuff;
    public SkillEffect[] DamageBuff;

    /// <summary>
    /// Column form of the function buff; every string starts empty, so unset columns read as empty
    /// rather than null.
    /// </summary>
    public string Function_BuffProbability = "";
    public string Function_BuffTarget = "";
    public string Function_BuffType = "";
    public string Function_BuffTime = "";
    public string Function_BuffInterval = "";
    public string Function_BuffDamageType = "";
    public string Function_BuffValue = "";
    public string Function_FxName = "";
    public string Function_Superposition = "";

    /// <summary>
    /// Damage buff columns, in the same order as the function ones and also empty by default.
    /// </summary>
    public string Damage_BuffProbability = "";
    public string Damage_BuffTarget = "";
    public string Damage_BuffType = "";
    public string Damage_BuffTime = "";
    public string Damage_BuffInterval = "";
    public string Damage_BuffDamageType = "";
    public string Damage_BuffValue = "";
    public string Damage_FxName = "";
    public string Damage_Superposition = "";

    /// <summary>
    /// Stores the argument array itself; with no arguments it stores an empty array, and an
    /// explicit null stores null.
    /// </summary>
    public void SetFunctionBuff(params SkillEffect[] buffs)
    {
        FunctionBuff = buffs;
    }

    /// <summary>
    /// Replaces all nine function columns in one call, with the arguments in field order.
    /// </summary>
    public void SetFunctionBuff(string probability, string target, string type, string time, string interval,
        string damageType, string value, string fxName, string superposition)
    {
        Function_BuffProbability = probability;
        Function_BuffTarget = target;
        Function_BuffType = type;
        Function_BuffTime = time;
        Function_BuffInterval = interval;
        Function_BuffDamageType = damageType;
        Function_BuffValue = value;
        Function_FxName = fxName;
        Function_Superposition = superposition;
    }

    /// <summary>
    /// Keeps the caller's array, so later edits to that array show here.
    /// </summary>
    public void SetDamageBuff(params SkillEffect[] buffs)
    {
        DamageBuff = buffs;
    }
}

/*
 * Loads per-skill tuning rows and looks one up either by its own row id or by skillId.
 * RefSkillList uses the skillId lookup to pair a skill with its info.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefSkillInfoList : BaseRefDataSingleton<RefSkillInfoList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "refSkillInfo"; } }

    public List<RefSkillInfo> refList = new List<RefSkillInfo>();

    protected override void Add(string dt)
    {
        // No try/catch, so a malformed row throws out of Add and nothing from that batch is added.
        RefSkillInfo[] skillInfolist = JsonConvert.DeserializeObject<RefSkillInfo[]>(dt);
        refList.AddRange(skillInfolist);
    }

    /// <summary>
    /// Matches the row's own id field, which is distinct from skillId.
    /// </summary>
    public RefSkillInfo GetRefSkillInfoById(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].id == _id)
            {
                return refList[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Returns the first row whose skillId matches. RefSkillList calls this with a skill's itemId
    /// and treats null as the skill having no info, which keeps that skill out of its random pools.
    /// </summary>
    public RefSkillInfo GetRefSkillInfoBySkillId(int _skillId)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].skillId == _skillId)
            {
                return refList[i];
            }
        }
        return null;
    }
}
/// <summary>
/// Field names must match the JSON keys, which Newtonsoft matches case-insensitively. Numeric
/// fields absent from a row stay 0, strings stay null, and the bool stays false.
/// </summary>
[System.Serializable]
public class RefSkillInfo
{
    public int id;
    public int skillId;
    public int skillValue;
    public float skillValueRate;
    public int skillTarget;
    public int skillHitNum;
    public float skillRange;
    public float skillCDTimes;
    public float skillDestroyTimes;
    public float skillAttackDelayTimes;
    public bool skillDoNotMoveWhenAttack;
    public float skillContinueTime;
    /// <summary>
    /// The skillBuff* and skillLevelUp* values are kept as raw strings. Nothing in this class
    /// splits or parses them.
    /// </summary>
    public string skillBuffTarget;
    public string skillBuffEffectList;
    public string skillBuffEffectValue;
    public string skillBuffEffectCount;
    public string skillBuffEffectInterval;
    public string skillBuffEffectTime;
    public int skillAniNum;
    public float skillRefreshRate;
    public int skillButtonType;
    public float skillShoveValue;
    public string skillLevelUpValue; // 技能升级伤害参数
    public string skillLevelUpCDValue; // 技能升级冷却倍率
    public string skillLevelUpScaleValue; // 技能升级范围参数
    public string skillLevelUpDamage; // 技能升级伤害参数
    public string skillLevelUpDistance; // 技能升级范围参数
    public float Thrust;
    public string skillLevelUpDestroyTimeRate;
    public string skillLevelUpShotMax;
    public float StartShakeDelay;  //启动震动光后震动
    public float StartShakeTime;   //震动时间，目前只用于所有者启动时的震动，1000毫秒震动5次
    public float StartShakePower; //震动幅度
    
    public float FireShakeDelay; //射击震动
    public float FireShakeTime;
    public float FireShakePower;

    public float HitShakeDelay; //击中震动
    public float HitShakeTime;
    public float HitShakePower;    
}

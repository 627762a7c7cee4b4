/*
 * Loads skill buff rows and finds one either by BuffId or by its SkillEffectType.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefSkillBuffList : BaseRefDataSingleton<RefSkillBuffList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "refSkillBuff"; } }

    public List<RefSkillBuff> refList = new List<RefSkillBuff>();

    protected override void Add(string dt)
    {
        // buffType is an enum, and Newtonsoft.Json reads it from either its numeric value or its
        // member name in the JSON. No try/catch here, so bad JSON throws out of Add.
        RefSkillBuff[] list = JsonConvert.DeserializeObject<RefSkillBuff[]>(dt);
        refList.AddRange(list);
    }
    /// <summary>
    /// 通过Id拿到Buff数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public RefSkillBuff GetRefSkillBuffById(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            // Matches on BuffId, not on the separate id field.
            if (refList[i].BuffId == _id)
                return refList[i];
        }
        return null;
    }

    /// <summary>
    /// 通过buffType输出相关Buff的属性
    /// </summary>
    /// <param name="_buffType"></param>
    /// <returns></returns>
    public RefSkillBuff GetRefSkillBuffByType(SkillEffectType _buffType)
    {
        // Returns only the first row of a given type. When several buffs share a type, the later
        // ones cannot be reached through this method.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].buffType == _buffType)
                return refList[i];
        }
        return null;
    }
}

[System.Serializable]
public class RefSkillBuff
{
    public int id;
    public int BuffId;
    public SkillEffectType buffType;
    public string buffName;
    public string buffIcon;
    public string buffEffect;
}

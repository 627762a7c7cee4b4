/*
 * Passive entry table with localization, a check for learned skills and a random draw of candidate
 * passives. OnLoaded fills _tmpList with every row through Reset and builds _maxLimit, the
 * stacking cap for each Type. GetRandomPassives removes unusable rows from _tmpList, draws
 * distinct rows, then calls Reset so the next draw starts from the full table again. GetDescValue
 * turns a passive's Value and Value2 into display numbers scaled by the local player's attack or
 * max health.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PassiveData
{
    public string Id;
    public string Name;
    public string English;
    public string Traditional;
    public int IsProperty;//是否属性加成1为角色属性 2为特殊属性 不显示在角色属性栏 3为技能词条 不显示在角色属性栏 9为隐藏
    public int Type;
    public int Quality; //品质：1：白，2绿，3：蓝，4：紫，5：橙
    public float Value;
    public float Value2;
    public string Description;
    public string Description_English;
    public string Description_Traditional;
    public string Icon_Id;
    public int MaxCount;  //该词条可叠加次数
    public int NeedCombine;//1需要词条配合，2显示不显示在角色属性
    public int UnlockChapter;//解锁章节
    public int NeedLearnAgain;  //是否重复学习，0：不可以 1：可以
    public int UnUseInMode;//该词条在x模式中不能出现 0/1 1为该词条在三怪跑中不生效
    public string Remark;
}

public class RefPassiveDataList : BaseRefDataSingleton<RefPassiveDataList, PassiveData>
{
    protected override string AssetPath
    {
        get { return "PassiveData"; }
    }

    /// <summary>
    /// Ids are strings here, compared by exact string equality.
    /// </summary>
    public PassiveData Get(string Id)
    {
        for (int i = 0; i < refList.Count; ++i)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the saved learned-skill JSON on every call. An empty save or a null parse result
    /// gives false.
    /// </summary>
    public bool GetHasLearn(string passiveId)
    {
        SkillJson[] sj = new SkillJson[0];
        bool r = false;
        if (!string.IsNullOrEmpty(GameDataManager.HasLearnSkill))
        {
            sj = JsonHelper.getJsonArray<SkillJson>(GameDataManager.HasLearnSkill, false);
            if (sj != null)
            {
                for (int i = 0, imax = sj.Length; i < imax; i++)
                {
                    if (sj[i].SkillId == passiveId)
                    {
                        r = true;
                        break;
                    }
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Maps each Type to the MaxCount of the first row of that Type in table order.
    /// </summary>
    protected Dictionary<int, int> _maxLimit = new Dictionary<int, int>();  //以type分类的最大限制

    /// <summary>
    /// Only missing keys are added, so calling this again keeps the earlier values.
    /// </summary>
    public void SetMaxLimit()
    {
        for (int i = 0, imax = refList.Count; i < imax; i++)
        {
            PassiveData passData = refList[i];
            if (!_maxLimit.ContainsKey(passData.Type))
            {
                _maxLimit.Add(passData.Type, passData.MaxCount);
            }
        }
    }

    protected override void OnLoaded()
    {
        Reset();
        SetMaxLimit();
    }


    private List<PassiveData> _tmpList = new List<PassiveData>();
    /// <summary>
    /// customDic maps a passive type to how many times it has been taken. Example: with {5: 3} and
    /// _maxLimit[5] = 3, every type-5 row is excluded.
    /// </summary>
    public PassiveData[] GetRandomPassives(Dictionary<int, int> customDic, int resultCount = 3)
    {
        // CurrentLevel must exist in the level table to get its chapter.
        var chapter = RefLevelList.Instance.Get(GameDataManager.CurrentLevel).Chapter;
        var vs = Enum.GetValues(typeof(PassiveType));
        int len = vs.Length;

        List<int> maxType = new List<int>();
        //确定哪些type已经叠加满了，应该丢弃
        foreach (int item in vs)
        {
            // A type present in customDic needs at least one table row, so that _maxLimit has a
            // key for it.
            if (customDic.ContainsKey(item) && customDic[item] >= _maxLimit[item])
            {
                maxType.Add(item);
            }
        }

        // The index advances only when nothing was removed, so the row shifted into slot i is
        // checked too.
        for (int i = 0; i < _tmpList.Count; )
        {
            var item = _tmpList[i];
            //排除出现主角不会出现的词条
            if (chapter < item.UnlockChapter || item.UnUseInMode == (int)GameDataManager.RoomType  || item.NeedCombine == 1 || maxType.Contains(item.Type))
            {
                _tmpList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        var passList = new List<PassiveData>();
        // Each picked row is removed, so a result has no duplicates. At least resultCount rows
        // must survive filtering.
        for (int i = 0; i < resultCount; i++)
        {
            int index = RandomTool.Range(0, _tmpList.Count);
            passList.Add(_tmpList[index]);
            _tmpList.RemoveAt(index);
        }

        // Filtering and picking changed _tmpList, so it is restored to the full table here.
        Reset();
        return passList.ToArray();
    }

    /// <summary>
    /// Uses the first row with a matching Id and the same language rules as the other getters. An
    /// unknown Id returns "".
    /// </summary>
    public string GetName(string _Id)
    {
        string name = "";
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].Id == _Id)
            {
                if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
                {
                    name = refList[i].Name;
                    break;
                }
                if (GameDataManager.SystemLanguage == "English")
                {
                    name = refList[i].English;
                    break;
                }
                if (GameDataManager.SystemLanguage == "Chinese2")
                {
                    name = refList[i].Traditional;
                    break;
                }
                name = refList[i].Name;
                break;

            }
        }
        return name;

    }

    public string GetName(PassiveData passive)
    {
        string name;
        if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
        {
            name = passive.Name;
        }
        else if (GameDataManager.SystemLanguage == "English")
        {
            name = passive.English;
        }
        else if (GameDataManager.SystemLanguage == "Chinese2")
        {
            name = passive.Traditional;
        }
        else
        {
            name = passive.Name;
        }
        return name;
    }

    /// <summary>
    /// Returns the localized text as is when no values are given. Otherwise it fills the
    /// placeholders, e.g. "Deal {0} damage" with "120" gives "Deal 120 damage".
    /// </summary>
    public string GetDesc(PassiveData passive, params string[] values)
    {
        string des;
        if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
        {
            des = passive.Description;
        }
        else if (GameDataManager.SystemLanguage == "English")
        {
            des = passive.Description_English;
        }
        else if (GameDataManager.SystemLanguage == "Chinese2")
        {
            des = passive.Description_Traditional;
        }
        else
        {
            des = passive.Description;
        }
        if (values.Length == 0)
        {
            return des;
        }
        else
        {
            return string.Format(des, values);
        }
    }




    public void Reset()
    {
        // The full row list is the starting state GetRandomPassives needs.
        _tmpList.Clear();
        _tmpList.AddRange(refList);
    }

    /// <summary>
    /// 获取词条描述里具体数字的字符串数组
    /// </summary>
    public List<string> GetDescValue(int type, float value, float value2)
    {
        var strs = new List<string>();
        switch ((PassiveType)type)
        {
            //伤害加成
            case PassiveType.AddAttack:
            case PassiveType.FireAttack:
            case PassiveType.LightnningAttack:
            case PassiveType.PoisonAttack:
            case PassiveType.LightAttack:
            case PassiveType.BombAfterDead:
            case PassiveType.UseSkill:
            case PassiveType.OtherDamage:
            case PassiveType.Ghost:
            case PassiveType.Skill_20000037:
            case PassiveType.Skill_20000038:
            case PassiveType.Skill_20000036:
            case PassiveType.Skill_20000035:
            case PassiveType.Skill_20000057:
            case PassiveType.Skill_20000058:
            case PassiveType.Skill_20000059:
            case PassiveType.Skill_20000061:
            case PassiveType.OtherDamage_2:
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.ppData.Attack * value).ToString());
                break;
            case PassiveType.Skill_20000060:
                // This type shows the raw value with no scaling.
                strs.Add(value.ToString());
                break;
            //回复生命值
            case PassiveType.AddHeart:
            case PassiveType.AddHeartWhenPass:
            case PassiveType.IncreaseMaxHpAddSpeed:
            case PassiveType.HitPlayerRecoverHp:
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.MaxHealth * value).ToString());
                break;
            //回复生命值+伤害加成
            case PassiveType.IncreaseMaxHpAddAtk:
                // Two numbers are produced: health from value and attack from value2, in the order
                // of {0} and {1}.
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.MaxHealth * value).ToString());
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.ppData.Attack * value2).ToString());
                break;
            //回复生命值+伤害加成
            case PassiveType.IntervalRecoverHp:
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.MaxHealth * value).ToString());
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.ppData.Attack * value2).ToString());
              break;
            case PassiveType.KillEnemyAddAtk:
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.ppData.Attack * value).ToString());
                strs.Add(Mathf.RoundToInt(PlayerCtrl.LocalPlayerInstance.ppData.Attack * value2).ToString());
                break;

        }
        return strs;
    }


    /// <summary>
    /// Largest UnlockChapter in the table, or 0 if the table is empty.
    /// </summary>
    public int GetMaxUnlockChapter()
    {
        int count = refList.Count;
        int maxChapter = 0;
        for (int i = 0; i < count; i++)
        {
            if (refList[i].UnlockChapter > maxChapter)
            {
                maxChapter = refList[i].UnlockChapter;
            }
        }
        return maxChapter;
    }

    /// <summary>
    /// Returns rows whose UnlockChapter equals the argument exactly, in table order.
    /// </summary>
    public List<PassiveData> GetDtByUnlockChapter(int unlockChapter)
    {
        List<PassiveData> resultList = new List<PassiveData>();
        for (int i = 0, iMax = refList.Count; i < iMax; i++)
        {
            PassiveData tmpPdata = refList[i];
            if (unlockChapter == tmpPdata.UnlockChapter)
            {
                resultList.Add(tmpPdata);
            }
        }
        return resultList;
    }
}

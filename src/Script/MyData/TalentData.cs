/*
 * Talent levels per Id kept in PlayerPrefs, with Level as the running total of all upgrades.
 */
using System;
using System.Collections.Generic;

public class TalentData : BasePrefData<TalentData>
{
    [Serializable]
    public class Info
    {
        public int Id;
        public int Level;
    }

    public int Level;
    public List<Info> Data = new List<Info>();

    /// <summary>
    /// 提升天赋
    /// </summary>
    public void Upgrade(int Id)
    {
        // A talent with no entry is created at level 1; otherwise it gains one level.
        var temp = Data.Find(d => d.Id == Id);
        if (temp == null)
        {
            var info = new Info();
            info.Id = Id;
            info.Level = 1;
            Data.Add(info);
        }
        else
        {
            temp.Level += 1;
        }

        Level += 1;
        Save();
    }

    /// <summary>
    /// 天赋降级
    /// </summary>
    /// <param name="Id"></param>
    public void Demotion(int Id)
    {
        var temp = Data.Find(d => d.Id == Id);
        if (temp != null)
        {
            temp.Level -= 1;
        }

        // The total drops even when the Id has no entry.
        Level -= 1;
        Save();
    }

    /// <summary>
    /// 获得某天赋等级
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetValue(TalentEffectType type)
    {
        // The enum value is used as the talent Id.
        var info = Data.Find(d => d.Id.Equals((int)type));
        if (info == null || info.Level == 0)
        {
            return 0;
        }

        var data = RefTalentEffectList.Instance.Get(info.Id);
        if (data == null)
        {
            return 0;
        }

        // Level 1 yields BaseValue, and each further level adds Upgarde; BaseValue 10, Upgarde 5
        // and level 3 give 10 + 2 * 5 = 20.
        return data.BaseValue + (info.Level - 1) * data.Upgarde;
    }

    public Info GetInfo(int Id)
    {
        return Data.Find(d => d.Id.Equals(Id));
    }
}

/*
 * Monster table rows and selectors that pick a monster for a spawn region. Callers pass RegionId
 * arrays where LimitCount is -1 for unlimited, or else the count still allowed. Both pickers
 * choose uniformly among eligible monsters and decrement the chosen entry's count in the caller's
 * array, so spawn quotas carry over between calls. GetByHp also requires the wanted hp to lie
 * between a monster's Hp and TopHp. GetMaxHp returns the largest TopHp among the region's
 * monsters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MonsterData
{
    public int ID;
    public string Name;
    public int Type;
    public int Hp;
    public int TopHp;
    public float MoveSpeed;
    public int Attack;  //怪物的攻击力
    public float LevelRate;  //怪物属性成长系数
    public string Model;
    public float Radius;  //怪物体半径
    public string Scale;
    public string Skills;  //怪物拥有的技能，以|符号分割
    public string BeHitSound;
    public string DeadFx;
    public string AIIds;//每只怪物配置4个技能，技能1需要有4个AI，按技能1的攻击距离执行AI 所以“AI”需要16种，（在lua脚本中做区分）
    public int AutoSkillAI;  //AI行为类型（1：自动 2：主动）

    public string Extend;
    public string BuffOffset;  //buff特效的偏移量，主要用于坦克

    /// <summary>
    /// Field-by-field copy. Every field is a value type or a string, so the copy can be changed
    /// without touching the table row.
    /// </summary>
    public MonsterData Clone()
    {
        return new MonsterData()
        {
            ID = ID,
            Name = Name,
            Type = Type,
            Hp = Hp,
            TopHp = TopHp,
            MoveSpeed = MoveSpeed,
            Attack = Attack,
            LevelRate = LevelRate,
            Model = Model,
            Radius = Radius,
            Scale = Scale,
            Skills = Skills,
            BeHitSound = BeHitSound,
            DeadFx = DeadFx,
            AIIds = AIIds,
            AutoSkillAI = AutoSkillAI,
            Extend = Extend,
            BuffOffset = BuffOffset
        };
    }

}

public class RefMonsterList : BaseRefDataSingleton<RefMonsterList, MonsterData>
{
    protected override string AssetPath
    {
        get { return "Monster"; }
    }

    public MonsterData Get(int ID)
    {
        for (int i = 0; i < refList.Count; ++i)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Example: two monsters with ranges 100–300 and 250–500 and hp 280 are both eligible, while hp
    /// 200 keeps only the first.
    /// </summary>
    public MonsterData GetByHp(int hp, RegionId[] regionIds)
    {
        int length = regionIds.Length;
        List<int> monsterIds = new List<int>();
        for (int i = 0; i < length; ++i)
        {
            int monsterId = regionIds[i].MonsterId;
            MonsterData monsterData = Get(monsterId);
            if (monsterData != null && monsterData.Hp <= hp && monsterData.TopHp >= hp)
            {
                // An entry is eligible only if it is unlimited (-1) or has a positive count left.
                if (regionIds[i].LimitCount == -1 || regionIds[i].LimitCount > 0)
                {
                    monsterIds.Add(monsterId);
                }
            }
        }

        if (monsterIds.Count > 0)
        {
            // The pick is made per entry, so a monster listed twice in regionIds has twice the
            // chance.
            int id = monsterIds[RandomTool.Range(0, monsterIds.Count)];

            for (int i = 0; i < length; ++i)
            {
                // Only the first limited entry for the chosen id is decremented, even if the
                // monster appears several times.
                if (regionIds[i].MonsterId == id && regionIds[i].LimitCount != -1)
                {
                    regionIds[i].LimitCount--;
                    break;
                }
            }

            return Get(id);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Expects every MonsterId in the array to be in the table. An empty array returns 0.
    /// </summary>
    public int GetMaxHp(RegionId[] regionIds)
    {
        int length = regionIds.Length;
        List<int> monsterIds = new List<int>();
        int chalPower = 0;
        for (int i = 0; i < length; ++i)
        {
            int monsterId = regionIds[i].MonsterId;
            MonsterData monsterData = Get(monsterId);

            if (monsterData.TopHp > chalPower)
            {
                chalPower = monsterData.TopHp;
            }
        }
        return chalPower;

    }

    /// <summary>
    /// Same selection and quota update as GetByHp, but without the hp range test.
    /// </summary>
    public MonsterData Get(RegionId[] regionIds)
    {
        int length = regionIds.Length;
        List<int> monsterIds = new List<int>();
        for (int i = 0; i < length; ++i)
        {
            int monsterId = regionIds[i].MonsterId;
            MonsterData monsterData = Get(monsterId);
            if (monsterData != null)
            {
                if (regionIds[i].LimitCount == -1 || regionIds[i].LimitCount > 0)
                {
                    monsterIds.Add(monsterId);
                }
            }
        }

        if (monsterIds.Count > 0)
        {
            int id = monsterIds[RandomTool.Range(0, monsterIds.Count)];

            for (int i = 0; i < length; ++i)
            {
                if (regionIds[i].MonsterId == id && regionIds[i].LimitCount != -1)
                {
                    regionIds[i].LimitCount--;
                    break;
                }
            }

            return Get(id);
        }
        else
        {
            return null;
        }
    }
}

/*
 * Tracks the monsters a summoning skill has brought out. After SummonInit and AddListener, the
 * owner's CallSummonMonster notification adds each monster's player id and monster id to the live
 * lists, and the game mode's TriggleSummonDeath notification removes them. GetRandomMonsterdID
 * reads the monster-id list to avoid repeats, and Clear releases both listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SkillMain_Summon : SkillMain
{
    /// <summary>
    /// Monster ids stored as strings; the same id can appear more than once when the same monster
    /// kind is summoned twice.
    /// </summary>
    public List<string> liveList = new List<string>();
    public List<string> livePlayerIdList = new List<string>();
    private CharacterBaseCtrl ctrl;

    public int nowSummonCount {
        get {
            return liveList.Count;
        }
    }

    public override void UseSkill(string atkId, SkillTarget skillTarget, int skillStep)
    {
        base.UseSkill(atkId, skillTarget, skillStep);
    }
        
    public void SummonInit(CharacterBaseCtrl _ctrl, string _skillId, List<SubSkillBase> _skills, List<string> _liveList, List<string> _livePlayeridList, bool _passive = false)
    {
        Init(_skillId, _skills, _passive);
        ctrl = _ctrl;
        // The lists are stored by reference, so the caller and this skill share the same list
        // instances.
        this.liveList = _liveList;
        this.livePlayerIdList = _livePlayeridList;
    }

    public void DoSummon(string monsterPlayerID,string monsterID)
    {
        DebugGame.Log("召唤" + monsterPlayerID +"怪兽............."+monsterID);
        livePlayerIdList.Add(monsterPlayerID);
        liveList.Add(monsterID);
    }

    public void SummonDeath(string monsterPlayerID)
    {
        CharacterBaseCtrl summonMonster = RoomDataManager.instance.GetGamePlayer(monsterPlayerID);
        // The lookups use the dead monster's own data rather than the passed id, and each list
        // loses at most one matching entry.
        if (livePlayerIdList.Contains(summonMonster.ppData.PlayerID))
        {
            livePlayerIdList.Remove(summonMonster.ppData.PlayerID);
        }

        if (liveList.Contains(summonMonster.ppData.MonsterId.ToString()))
        {
            liveList.Remove(summonMonster.ppData.MonsterId.ToString());
        }
       
    }

    public void AddListener()
    {
        GameModeManager.Instance.GameMode.Notify.add<string>(GameNotifyId.TriggleSummonDeath, SummonDeath);
        ctrl.Notify.add<string, string>(CNotifyId.CallSummonMonster, DoSummon);
    }

    /// <summary>
    /// 从配置中随机获取一个未在召唤列表中的怪兽id.
    /// 全部已召唤时返回自身的怪兽id
    /// </summary>
    public int GetRandomMonsterdID(string config)
    {
        MonsterData monsterData = RefMonsterList.Instance.Get(ctrl.ppData.MonsterId);

        int[] configs = ValueParseTool.ToInts(config, '|');
        List<int> ids = new List<int>();
        for (int i = 0; i < configs.Length; i++)
        {
            // Example: config "101|102|103" with liveList holding "102" leaves 101 and 103 as
            // candidates.
            if (!liveList.Contains(configs[i].ToString()))
            {
                ids.Add(configs[i]);
            }
        }

        if (ids.Count > 0)
        {
            // The upper bound of the integer Random.Range is exclusive, so every candidate index
            // can be picked.
            return ids[UnityEngine.Random.Range(0, ids.Count)];
        }else
        {
            return ctrl.ppData.MonsterId;
        }

    }

    public override void Clear()
    {
        GameModeManager.Instance.GameMode.Notify.release<string>(GameNotifyId.TriggleSummonDeath, SummonDeath);
        ctrl.Notify.release<string, string>(CNotifyId.CallSummonMonster, DoSummon);
    }
}

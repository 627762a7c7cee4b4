/*
 * Holds the fight UI's panels and the record of passives learned in the current fight. Init hands
 * window behaviours to their singletons and wires a test button. AddDic records a learned passive
 * by id and by type, and persists its id to the learned-skill JSON if the id is new. It then
 * applies combinations from the combine table, removing consumed skills and granting, recording
 * and announcing any newly combined ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIFightBase : MonoBehaviour
{
    public SkillPanel SkillPanel;
    public SkillPanel2 SkillPanel2;

    public WndLottery LotteryPanel;

    public WndGameConsoleMono consoleMono;
    public WndFightPauseMono pauseMono;

    public RevivePanel RevivePanel;
    public WndGuide WndGuide;
    public ResultPanel ResultPanel;
    public EndlessResultPanel EndlessResultPanel;
    public SkillDetailPanel SkillDetailPanel;
    public LevelUpPanel LevelUpPanel;
    public WneNewHintMono TipPanel;

    public WndEvent WndEvent;
    public WndPurchase PurchasePanel;
    public GameObject TestBtn;

    [Space] public RoleState RoleState;


    [Space] public EventStaus EventStaus;


    #region 添加技能相关

    /// <summary>
    /// Learned passive counts per PassiveData.Type. GetRandomPassives in SkillPanelBase passes this
    /// to the passive table.
    /// </summary>
    public Dictionary<int, int> CustomDic
    {
        get { return _customDic; }
    }

    private Dictionary<int, int> _customDic = new Dictionary<int, int>();

    /// <summary>
    /// Learned stacks per passive id; a key here marks a combined skill as already owned.
    /// </summary>
    public Dictionary<string, int> LearnDic = new Dictionary<string, int>();

    #endregion

    public virtual void Init()
    {
        if (consoleMono != null)
        {
            BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.OnInit(consoleMono);
        }

        if (TipPanel != null)
        {
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.OnInit(TipPanel);
        }

        if (pauseMono != null)
        {
            BaseWndSingleton<WndFightPause, WndFightPauseMono>.Instance.OnInit(pauseMono);
        }

        // The test button sends a fixed passive id straight to the player, without going through
        // AddDic.
        CommonFunction.SetButtonClick(TestBtn, (go) =>
        {
            PlayerCtrl.LocalPlayerInstance.RPC_SetPassiveSkillIdList("100029");
        });
        if (EventStaus != null)
        {
            EventStaus.Active(false);
        }
    }


    /// <summary>
    /// The confirm panel calls this once per stack, with addCount 1.
    /// </summary>
    public void AddDic(PassiveData dt, int addCount)
    {
        // LearnDic grows by addCount, but the type count in _customDic below grows by one per
        // call.
        if (LearnDic.ContainsKey(dt.Id))
        {
            LearnDic[dt.Id]+=addCount;
        }
        else
        {
            LearnDic.Add(dt.Id,addCount);
        }
        if (_customDic.ContainsKey(dt.Type))
        {
            _customDic[dt.Type] += 1;
        }
        else
        {
            _customDic.Add(dt.Type, 1);
        }

        bool isHasLearn = false;
        SkillJson[] skillJsons = null;
        // The learned-skill record is a JSON array of SkillJson, read back in full on each call. A
        // new id is appended and the whole array is rewritten, so each id appears once.
        if (!string.IsNullOrEmpty(GameDataManager.HasLearnSkill))
        {
            skillJsons = JsonHelper.getJsonArray<SkillJson>(GameDataManager.HasLearnSkill, false);
            if (skillJsons != null)
            {
                int length = skillJsons.Length;
                for (int i = 0; i < length; i++)
                {
                    if (skillJsons[i].SkillId == dt.Id)
                    {
                        isHasLearn = true;
                        break;
                    }
                }
            }
        }

        if (!isHasLearn)
        {
            List<SkillJson> skillDatas = new List<SkillJson>();
            if (skillJsons != null && skillJsons.Length > 0)
            {
                skillDatas.AddRange(skillJsons);
            }

            skillDatas.Add(new SkillJson(dt.Id, dt.NeedCombine == 1));
            string finalStr = JsonUtility.ToJson(new SkillJsonList {array = skillDatas.ToArray()});
            GameDataManager.HasLearnSkill = finalStr;
        }

        List<string> combineIds = new List<string>();
        List<string> removeIds=new List<string>();
        // The combine table fills both lists for this id; removals run before additions.
        BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance.GetCombineResult(dt.Id, combineIds,removeIds);
        if (removeIds.Count > 0)
        {
            for (int i = 0, count = removeIds.Count; i < count; ++i)
            {
                DebugGame.Log("需要移除技能", DebugColor.Red);
                RemoveLearnSkill(removeIds[i]);
            }
        }

        if (combineIds.Count > 0)
        {
            for (int i = 0, count = combineIds.Count; i < count; ++i)
            {
                string id = combineIds[i];
                PassiveData passiveData = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(id);
                // Combined ids already in LearnDic are skipped, so a combination is granted only
                // once while its id stays there. Combined skills are recorded here directly rather
                // than through AddDic, so their own combinations are not checked.
                if (passiveData != null && !LearnDic.ContainsKey(id))
                {
                    DebugGame.Log("需要添加合成技能", DebugColor.Yellow);
                    LearnDic.Add(passiveData.Id,1);
                    if (_customDic.ContainsKey(passiveData.Type))
                    {
                        _customDic[passiveData.Type] += 1;
                    }
                    else
                    {
                        _customDic.Add(passiveData.Type, 1);
                    }

                    isHasLearn = false;
                    skillJsons = null;
                    // The record is reread for each combined id, so ids appended earlier in this
                    // loop are seen.
                    if (!string.IsNullOrEmpty(GameDataManager.HasLearnSkill))
                    {
                        skillJsons = JsonHelper.getJsonArray<SkillJson>(GameDataManager.HasLearnSkill, false);
                        if (skillJsons != null)
                        {
                            int length = skillJsons.Length;
                            for (int j = 0; j < length; j++)
                            {
                                if (skillJsons[j].SkillId == id)
                                {
                                    isHasLearn = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!isHasLearn)
                    {
                        List<SkillJson> skillDatas = new List<SkillJson>();
                        if (skillJsons != null && skillJsons.Length > 0)
                        {
                            skillDatas.AddRange(skillJsons);
                        }

                        skillDatas.Add(new SkillJson(passiveData.Id, passiveData.NeedCombine == 1));
                        string finalStr = JsonUtility.ToJson(new SkillJsonList {array = skillDatas.ToArray()});
                        GameDataManager.HasLearnSkill = finalStr;
                    }
                    // Each new combined skill opens the detail panel and is sent to the player
                    // once.
                    GameModeManager.Instance.UIFightBase.SkillDetailPanel.OnOpen(passiveData);
                    PlayerCtrl.LocalPlayerInstance.RPC_SetPassiveSkillIdList(passiveData.Id);
                    MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.SkillCombine);
                }
            }
        }
    }

    /// <summary>
    /// Ids not in LearnDic are ignored. Otherwise the id is dropped from LearnDic, and its skill,
    /// passive and suffixed buff are removed from the local player. The type counts in _customDic
    /// are left as they are, and the persisted record is kept.
    /// </summary>
    public void RemoveLearnSkill(string skillId)
    {
        if (LearnDic.ContainsKey(skillId))
        {
            LearnDic.Remove(skillId);
        }
        else
        {
            return;
        }

        PlayerCtrl.LocalPlayerInstance.SkillComponent.RemoveSkill(skillId);
        PlayerCtrl.LocalPlayerInstance.SkillComponent.RemovePassive(skillId);
        PlayerCtrl.LocalPlayerInstance.BuffManager.RemoveBuffById($"{skillId}_47");
    }
}

/*
 * Skill collection window: it lays out the passive skills by unlock chapter, then the combine
 * skills, and shows a learned percentage for each section. OnInit binds the close button. OnOpen
 * clears the new-skill flag, rebuilds the grid through InitItemList and fills both percent labels
 * from the learned-skill JSON. OnClose empties the grid so the next open starts from nothing.
 * Cells move through _itemList: OnClose puts item cells into it, and InitItemList takes them out
 * before it creates new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Newtonsoft.Json;
using TMPro;

public class WndAbility : BaseWndSingleton<WndAbility, WndAbilityMono>
{
    public override void OnInit(WndAbilityMono _T2)
    {
        base.OnInit(_T2);
        //关闭
        CommonFunction.SetButtonClick(mono.CloseBtn, (UnityEngine.GameObject obj) =>
        {
            OnClose();
        });

        //刷新小红点
        RefreshRedDot(GameDataManager.NewSkillFlag == 1);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }


    public override void OnOpen()
    {
        base.OnOpen();
        //清空小红点
        GameDataManager.NewSkillFlag = 0;

        // The grid is rebuilt before the percent labels are written. InitItemList adds to whatever
        // is already under GridTrans, so it only lays out correctly once OnClose has emptied the
        // grid.
        InitItemList();
        CommonFunction.SetText(mono.txtTitle, 2174);

        #region 升级二
        CommonFunction.SetText(mono.Title1.Title, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2174));
        CommonFunction.SetText(mono.Title2.Title, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2168));


        // When no learned-skill string is stored, skillJsons stays null and both learned counters
        // stay at 0.
        SkillJson[] skillJsons = null;
        if (!string.IsNullOrEmpty(GameDataManager.HasLearnSkill))
        {
            skillJsons = JsonHelper.getJsonArray<SkillJson>(GameDataManager.HasLearnSkill, false);
        }

        // Combine percentage is learned combine entries over all combine table rows. Example: 3 of
        // 12 gives 3 * 1f / 12 * 100f = 25, shown as "25%  (3/12)".
        int combineMax = BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance.refList.Count;
        int combineCounter = 0;
        if (skillJsons != null)
        {

            for (int i = 0; i < skillJsons.Length; i++)
            {
                if (skillJsons[i].IsCombineSkill)
                {
                    combineCounter++;
                }
            }
        }

        CommonFunction.SetText(mono.Title2.Percent, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2169, combineCounter * 1f / combineMax * 100f + "%  (" + combineCounter + "/" + combineMax + ")"));
        //第2章及之后解锁的技能百分比统计
        combineCounter = 0;
        int passiveMax1 = 0;
        combineMax = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.refList.Count;
        for (int i = 0; i < combineMax; i++)
        {
            PassiveData eachPassive = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.refList[i];
            if (eachPassive != null && eachPassive.UnlockChapter > 1)
            {
                if (skillJsons != null)
                {
                    for (int j = 0; j < skillJsons.Length; j++)
                    {
                        if (skillJsons[j].SkillId == eachPassive.Id)
                        {
                            combineCounter++;
                        }
                    }
                }

                passiveMax1++;
            }
        }

        CommonFunction.SetText(mono.Title1.Percent, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2169, combineCounter * 1f / passiveMax1 * 100f + "%  (" + combineCounter + "/" + passiveMax1 + ")"));
        #endregion
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    private void InitItemList()
    {
        //章节 1 解锁Grid
        mono.Title1.Root.SetActive(true);
        // Each section header is re-parented before its cells. Setting a parent places the child
        // last, so the grid order becomes header 1, chapter cells, header 2, combine cells.
        mono.Title1.Root.transform.parent = mono.GridTrans;
        //章节 2 开始解锁GrideCell
        int count1 = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetMaxUnlockChapter();
        // Chapters run from 2 up to the highest unlock chapter, and each chapter with at least one
        // passive gets one cell. The cell receives i - 1, so chapter 2 is passed as 1. Chapters
        // with no passives produce no cell.
        for (int i = 2; i <= count1; i++)
        {
            List<PassiveData> passives = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDtByUnlockChapter(i);
            if (passives.Count > 0)
            {
                GameObject cell = null;
                // A pooled cell from an earlier close is reused first; a new one is instantiated
                // only when the queue is empty.
                if (_itemList.Count > 0)
                {
                    cell = _itemList.Dequeue();
                }
                if(cell == null)
                {
                    cell = UnityEngine.Object.Instantiate(mono.ItemPrefab);
                }
                cell.SetActive(true);
                WndAbilityItem item = cell.GetComponent<WndAbilityItem>();
                item.transform.parent = mono.GridTrans;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.SetPassiveData(i - 1, passives);
            }
        }

        //组合技能 Grid
        mono.Title2.Root.SetActive(true);
        mono.Title2.Root.transform.parent = mono.GridTrans;
        //组合技能 GridCell
        int count2 = BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance.GetMaxUnlockChapter();
        // The combine loop starts at chapter 0 and also passes i - 1, so chapter 0 is passed as
        // -1.
        for (int i = 0; i <= count2; i++)
        {
            List<CombinePassiveData> combines = BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance.GetDtByUnlockChapter(i);
            if (combines.Count > 0)
            {
                GameObject cell = null;
                if (_itemList.Count > 0)
                {
                    cell = _itemList.Dequeue();
                }
                if (cell == null)
                {
                    cell = UnityEngine.Object.Instantiate(mono.ItemPrefab);
                }
                cell.SetActive(true);
                WndAbilityItem item = cell.GetComponent<WndAbilityItem>();
                item.transform.parent = mono.GridTrans;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.SetCombineData(i - 1, combines);
            }
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        // Re-parenting the first child out of GridTrans removes it from the grid, so index 0
        // always holds the next child and the loop ends once the grid is empty. Only children
        // carrying WndAbilityItem are queued. Other children, such as the section headers, are
        // only detached and hidden.
        while (mono.GridTrans.childCount > 0)
        {
            Transform t = mono.GridTrans.GetChild(0);
            t.SetParent(mono.GridTrans.parent);
            t.gameObject.SetActive(false);
            if (t.GetComponent<WndAbilityItem>() != null)
            {
                _itemList.Enqueue(t.gameObject);
            }
        }
    }

    //刷新红点
    void RefreshRedDot(bool active)
    {

    }

    /// <summary>
    /// Pool of item cells: OnClose fills it and InitItemList drains it.
    /// </summary>
    private Queue<GameObject> _itemList = new Queue<GameObject>();
}

/*
 * Drives the chapter selection window. OnOpen builds levelDatas with one entry per chapter, each
 * being that chapter's last level. It then adds a sentinel entry with Chapter -1 that shows as a
 * locked card, and feeds the list to a recycling grid. SetCharpterData compares each chapter with
 * curLevel, the player's current level capped at the last defined level, to decide locked or open
 * and the progress text. Entering a chapter stores its first level id in CurrentLevel, starts the
 * game, and closes the window. The drop button opens a second grid listing the chapter's equipment
 * rewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using SuperScrollView;

public class WndSelectLevel : BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>
{
    /// <summary>
    /// Progress reference set in OnOpen. SetCharpterData reads it, so the grid must not be built
    /// before it is assigned.
    /// </summary>
    private LevelData curLevel;
    /// <summary>
    /// Id of the first level of the chapter the player entered, for other code to read after the
    /// window closes. It is 0 after the background closes the window or when the chapter has no
    /// level 1.
    /// </summary>
    public int CurrentLevel
    {
        get;
        private set;
    }

    public override void OnInit(WndSelectLevelMono _T2)
    {
        base.OnInit(_T2);

        CurrentLevel = 0;

        // Closing by the background clears CurrentLevel, so no chapter counts as selected.
        CommonFunction.SetButtonClick(mono.goBGMask, (go) =>
        {
            CurrentLevel = 0;
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnInfoClose, new UnityAction(() =>
        {
            mono.goInfo.SetActive(false);
        }));
        CommonFunction.SetButtonClick(mono.btnEndlessInfoClose, new UnityAction(() =>
        {
            mono.goEndlessInfo.SetActive(false);
        }));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        mono.goInfo.SetActive(false);

        CommonFunction.SetText(mono.wndTitleTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2161));

        // Caps progress at the last defined level. For example, current 57 with last level 50
        // gives 50.
        int max = Mathf.Min(GameDataManager.CurrentLevel, BaseRefDataSingleton<RefLevelList, LevelData>.Instance.LastLevel);
        curLevel = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(max);

        levelDatas.Clear();
        //升序
        int chapterCount = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetChapterCount();
        for (int i = 0; i < chapterCount; i++)
        {
            // Each chapter's last level stands for the chapter, so data.Level equals that
            // chapter's level count.
            LevelData item = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(i + 1, BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetLevelCount(i + 1));
            levelDatas.Add(item);
        }

        // Sentinel card: a negative Chapter makes SetCharpterData draw it as locked.
        LevelData lockData = new LevelData() { Chapter = -1};
        levelDatas.Add(lockData);
        mono.gridViewCharpter.InitGridView(levelDatas.Count, OnGetItemByRowColumn);
        mono.gridViewCharpter.RefreshAllShownItem();
    }

    protected List<LevelData> levelDatas = new List<LevelData>();
    LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
    {
        LevelData data = levelDatas[itemIndex];
        // A null entry returns null, so the grid gets no item for that index.
        if (data == null)
        {
            return null;
        }
        LoopGridViewItem item = gridView.NewListViewItem(mono.charpterMono.name);
        WndItemCharpterMono itemComp = item.GetComponent<WndItemCharpterMono>();
        SetCharpterData(itemComp, data);
        return item;
    }

    private void SetCharpterData(WndItemCharpterMono wndItem, LevelData data)
    {
        // Only the sentinel has a negative chapter. It shows fixed lock text 2193 and hides the
        // enter button.
        if (data.Chapter < 0)
        {
            CommonFunction.SetText(wndItem.txtLock, 2193);
            CommonFunction.SetObjActive(wndItem.goMask,true);
            CommonFunction.SetObjActive(wndItem.btnEnter.gameObject, false);
        }
        else if (curLevel.Chapter < data.Chapter)
        {
            // A chapter beyond the player's chapter is locked. The lock text names the previous
            // chapter's last level, which must be reached to unlock it.
            LevelData prevLevelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(data.Chapter - 1, BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetLevelCount(data.Chapter - 1));
            CommonFunction.SetText(wndItem.txtLock, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2039, prevLevelData.Chapter, prevLevelData.Level));
            CommonFunction.SetObjActive(wndItem.goMask, true);
            CommonFunction.SetObjActive(wndItem.btnEnter.gameObject, false);
        }
        else
        {
            CommonFunction.SetObjActive(wndItem.goMask, false);
            CommonFunction.SetObjActive(wndItem.btnEnter.gameObject, true);
            CommonFunction.SetText(wndItem.txtChapter, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2025, data.Chapter));
            CommonFunction.SetIcon(wndItem.imgChapter, data.ChapterIconName);
            // Progress shows cleared levels out of data.Level. An earlier chapter counts as fully
            // cleared. In the current chapter the current level counts as cleared only when
            // GameDataManager.GameClear is set. For example, level 4 of 10 not cleared shows 3 of
            // 10.
            CommonFunction.SetText(wndItem.txtState, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2037, curLevel.Chapter>data.Chapter ? data.Level: (curLevel.Chapter==data.Chapter ? (GameDataManager.GameClear?curLevel.Level: curLevel.Level -1):0) , data.Level));
            CommonFunction.SetText(wndItem.txtEnter, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2038));
            if (wndItem.btnEnter)
            {
                ClickEventListener.Get(wndItem.btnEnter.gameObject).RegistOnClick(CharpterEnterOnClick, data.Chapter);
            }
        }
        if (wndItem.btnDrop)
        {
            // Registered for every card, including the sentinel. The button is visible only when
            // the chapter has a DropReward string.
            ClickEventListener.Get(wndItem.btnDrop.gameObject).RegistOnClick(CharpterInfoOnClick, data.Chapter);
            CommonFunction.SetObjActive(wndItem.btnDrop.gameObject, !string.IsNullOrEmpty(data.DropReward));
        }
    }

    void CharpterEnterOnClick(object obj)
    {
        int chapter = (int)obj;
        // Entering always starts at the chapter's level 1, whatever the progress.
        LevelData levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(chapter, 1);
        CurrentLevel = levelData != null? levelData.Id: 0;
        LaunchManager.instance.GameStartButton(RoomType.BlateSolo,true);
        OnClose();
    }

    void CharpterInfoOnClick(object obj)
    {
        CommonFunction.SetText(mono.infoTitleTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2162));


        lstReward.Clear();
        // Reward ids that match no equipment entry are skipped, so the grid count can be lower
        // than the id count.
        int[] rewards = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetChapterRewards((int)obj).ToArray();
        foreach (var reward in rewards)
        {
            var equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(reward);
            if (equip != null)
                lstReward.Add(equip);
        }
        mono.gridViewDrop.InitGridView(lstReward.Count, OnGetDropItemByRowColumn);
        mono.gridViewDrop.RefreshAllShownItem();
        // The panel is shown only after the grid is filled. btnInfoClose hides it again.
        CommonFunction.SetObjActive(mono.goInfo, true);
    }

    private List<EquipData> lstReward = new List<EquipData>();


    LoopGridViewItem OnGetDropItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
    {
        LoopGridViewItem item = gridView.NewListViewItem(mono.wndItemMono.name);
        WndItemRewardMono itemComp = item.GetComponent<WndItemRewardMono>();
        // true hides the level text and picks the frame variant for that flag.
        itemComp.SetEquipData(lstReward[itemIndex], true);
        return item;
    }
}

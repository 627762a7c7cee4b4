/*
 * Drives the quest window with two tabs, "Daily" and "Achieve", with the active tab kept in
 * _currSelectType. Opening selects Daily; a tab click switches only when the tab changes and then
 * calls OnData. OnData sets the titles, hides both scroll areas, refreshes the red dots and shows
 * the selected area. Daily tasks (group 1) fill a pooled list of cells under objGrid_1, while
 * achievements (group 2) go through a LoopGridView that builds cells on demand from the
 * _achieveList, _taskList and _taskRecords fields. WndNewQuestItem calls OnData after a reward is
 * taken so the window redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SuperScrollView;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class WndNewQuest : BaseWndSingleton<WndNewQuest, WndNewQuestMono>
{
    List<WndNewQuestItem> DailyList;
    List<WndNewQuestItem> AchieveList;

    List<TaskData> _achieveList;
    JsonValue _taskList;
    JsonValue _taskRecords;

    /// <summary>
    /// An empty value selects no tab, in which case OnData shows neither scroll area.
    /// </summary>
    public string _currSelectType = "";

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        DailyList = new List<WndNewQuestItem>();
        AchieveList = new List<WndNewQuestItem>();

        CommonFunction.SetButtonClick(mono.btnClose, OnClickClose);

        CommonFunction.SetButtonClick(mono.objToggle_1, obj =>
        {
            // Returning early avoids rebuilding the list when the active tab is tapped again.
            if (_currSelectType == "Daily")
            {
                return;
            }

            _currSelectType = "Daily";
            OnData();

        });

        CommonFunction.SetButtonClick(mono.objToggle_2, obj =>
        {
            if (_currSelectType == "Achieve")
            {
                return;
            }

            _currSelectType = "Achieve";
            OnData();

        });
    }

    public override void OnOpen()
    {
        base.OnOpen();

        _currSelectType = "Daily";

        OnData();
    }

    public override void OnClose()
    {
        base.OnClose();
    }


    private void OnClickClose(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");

        OnClose();
    }

    public void OnData()
    {
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1032));

        CommonFunction.SetText(mono.txtToggle1_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1031));
        CommonFunction.SetText(mono.txtToggle2_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1033));

        CommonFunction.SetObjActive(mono.objScroll_1, false);
        CommonFunction.SetObjActive(mono.objScroll_2, false);
        CommonFunction.SetObjActive(mono.objToggleBg_1, false);
        CommonFunction.SetObjActive(mono.objToggleBg_2, false);

        RefreshReddot();

        // Any non-empty value other than "Daily" shows the achievement area.
        if (!string.IsNullOrEmpty(_currSelectType))
        {
            if (_currSelectType == "Daily")
            {
                CommonFunction.SetObjActive(mono.objScroll_1, true);
                CommonFunction.SetObjActive(mono.objToggleBg_1, true);

                OnSetDailyData();
            }
            else
            {
                CommonFunction.SetObjActive(mono.objScroll_2, true);
                CommonFunction.SetObjActive(mono.objToggleBg_2, true);

                OnSetAchieveData();
            }
        }
    }

    void RefreshReddot()
    {
        bool a = false;
        bool b = false;

        // The first flag drives the red dot on tab 1 and the second drives the dot on tab 2.
        CommonFunction.GetTaskRedDot(out a, out b);

        CommonFunction.SetObjActive(mono.objRedDot_1, a);
        CommonFunction.SetObjActive(mono.objRedDot_2, b);
    }

    void OnSetDailyData()
    {

        // The daily task records are stored as a JSON string and parsed again on every refresh, so
        // saved changes show up.
        JsonValue taskList_1 = JsonUtilityPlus.ToObject(GameDataManager.PlayerDaliyTasks);
        List<TaskData> _list = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup(1, taskList_1);

        // The list is sorted by sortNum in descending order.
        _list.Sort((data1, data2) => { return data2.sortNum.CompareTo(data1.sortNum); });

        if (_list.Count > 0)
        {
            int dataCount = _list.Count;
            int cellCount = DailyList.Count;
            // Example: 5 tasks and 3 cells reuse indexes 0 to 2 and create cells for 3 and 4; 2
            // tasks and 3 cells leave the third cell for the hiding loop below.
            for (int i = 0; i < dataCount; ++i)
            {
                if (i > cellCount - 1)
                {
                    var subItem = new WndNewQuestItem(CommonFunction.GetItemWnd(mono.objGrid_1.gameObject,mono.objItem_1.gameObject).GetComponent<WndNewQuestItemMono>());

                    subItem.Show();
                    // Daily tasks get no model records; only the achievement path passes them.
                    subItem.SetData(_list[i], taskList_1, null);

                    DailyList.Add(subItem);
                }
                else
                {
                    DailyList[i].Show();
                    DailyList[i].SetData(_list[i], taskList_1, null);
                }
            }

            for (int i = dataCount; i < cellCount; ++i)
            {
                DailyList[i].Hide();
            }
        }
    }

    #region 轮回列表

    /// <summary>
    /// Called by the LoopGridView for each index it shows; a new wrapper is built around the pooled
    /// "Subitem" object every time.
    /// </summary>
    private LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
    {
        var data = _achieveList[itemIndex];

        // Returning null here hands the grid no item for that index.
        if (data == null || _taskList == null)
        {
            return null;
        }

        LoopGridViewItem item = gridView.NewListViewItem("Subitem");

        var data_Sub = new WndNewQuestItem(item.GetComponent<WndNewQuestItemMono>());

        data_Sub.Show();
        data_Sub.SetData(data, _taskList, _taskRecords);

        return item;
    }

    #endregion

    void OnSetAchieveData()
    {
        _taskList = JsonUtilityPlus.ToObject(GameDataManager.PlayerTasks);
        _taskRecords = JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords);

        _achieveList = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup(2, _taskList, _taskRecords);

        _achieveList.Sort((data1, data2) => { return data2.sortNum.CompareTo(data1.sortNum); });

        if (_achieveList.Count > 0)
        {
            // The grid is initialised with the current count every time the tab is shown, and then
            // all visible rows are refreshed.
            mono.LoopScrollView.InitGridView(_achieveList.Count, OnGetItemByRowColumn);
            mono.LoopScrollView.RefreshAllShownItem();
        }
    }
}

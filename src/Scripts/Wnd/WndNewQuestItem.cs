/*
 * Represents one quest row. SetData stores the TaskData and sets the name, description, labels,
 * progress bar and which of three buttons shows: get, gray or disabled. Progress is fixed here at
 * a current value of 0 and a state of 0, so a Value above zero shows the gray button and a Value
 * of zero or less shows the get button. Pressing get sets TaskStatus to 1 in the task's JSON
 * record, saves it to the daily store (group 1) or the general task store, redraws the quest
 * window and broadcasts UIRefreshRedDot.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndNewQuestItem : BaseSubWndItem<WndNewQuestItemMono>
{
    private TaskData currDataInfo;

    public WndNewQuestItem(WndNewQuestItemMono _mono) : base(_mono)
    {
        // The handler depends on SetData having run, because currDataInfo stays null until then.
        CommonFunction.SetButtonClick(mono.btnGet, obj =>
        {
            int _rewardPoints = currDataInfo.RewardPoints;

            if (currDataInfo.Group == 1)
            {
                JsonValue taskList_1 = JsonUtilityPlus.ToObject(GameDataManager.PlayerDaliyTasks);
                // The record found by Id gets TaskStatus 1 and is written back under its own
                // TaskId key before the list is serialized.
                JsonValue taskItem = taskList_1.Get(currDataInfo.Id);

                taskItem.Add("TaskStatus", 1);
                taskList_1.Add(taskItem.Get("TaskId").GetString(), taskItem);

                // The saved string is read by WndNewQuest.OnSetDailyData on the redraw that
                // follows.
                GameDataManager.PlayerDaliyTasks = JsonUtilityPlus.ToString(taskList_1);
            }
            else
            {
                JsonValue taskList_1 = JsonUtilityPlus.ToObject(GameDataManager.PlayerTasks);
                JsonValue taskItem = taskList_1.Get(currDataInfo.Id);

                taskItem.Add("TaskStatus", 1);
                taskList_1.Add(taskItem.Get("TaskId").GetString(), taskItem);

                GameDataManager.PlayerTasks = JsonUtilityPlus.ToString(taskList_1);
            }

            // The redraw rebuilds every row, so this row's buttons are refreshed from the saved
            // data.
            BaseWndSingleton<WndNewQuest, WndNewQuestMono>.Instance.OnData();

            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedDot);
        });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void SetData(TaskData _data, JsonValue _taskList, JsonValue _taskRecords)
    {
        currDataInfo = _data;

        CommonFunction.SetText(mono.txtQuestName, _data.GetName());
        CommonFunction.SetText(mono.txtQuestDesc, _data.GetDesc());

        CommonFunction.SetText(mono.txtGet_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1040));
        CommonFunction.SetText(mono.txtGray_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1040));
        CommonFunction.SetText(mono.txtDisable_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1021));

        // The price text stays "0" and all gold and diamond icons are hidden.
        string price = "0";

        CommonFunction.SetObjActive(mono.imgGet_Gold, false);
        CommonFunction.SetObjActive(mono.imgGet_Diamond, false);
        CommonFunction.SetObjActive(mono.imgGray_Gold, false);
        CommonFunction.SetObjActive(mono.imgGray_Diamond, false);

        int _rewardPoints = _data.RewardPoints;

        CommonFunction.SetText(mono.txtGet_Price, price);
        CommonFunction.SetText(mono.txtGray_Price, price);

        CommonFunction.SetObjActive(mono.btnGet, false);
        CommonFunction.SetObjActive(mono.btnGray, false);
        CommonFunction.SetObjActive(mono.btnDisable, false);

        CommonFunction.SetObjActive(mono.imgIcon_1.gameObject, false);
        CommonFunction.SetObjActive(mono.imgIcon_2.gameObject, false);
        CommonFunction.SetObjActive(mono.imgIcon_3.gameObject, false);

        int _currValue = 0;
        int _maxValue = ValueParseTool.ToInt(_data.Value);
        int _state = 0;

        // Clamp keeps the shown count within 0 to the maximum, e.g. "0/10".
        CommonFunction.SetText(mono.txtQuestCountFill, Mathf.Clamp(_currValue, 0, _maxValue) + "/" + _maxValue);

        // With _maxValue 10 this gives 0; with 0 it is 0f/0f, which is NaN in float arithmetic.
        float _f = (float)_currValue / float.Parse(_maxValue.ToString());

        mono.imgQuestCountFill.fillAmount = _f;

        // State 1 shows the disabled button; otherwise get shows once the goal is reached, and
        // gray shows before that.
        if (_state == 1)
        {
            CommonFunction.SetObjActive(mono.btnDisable, true);
        }
        else
        {
            if (_currValue >= _maxValue)
            {
                CommonFunction.SetObjActive(mono.btnGet, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.btnGray, true);
            }
        }
    }
}

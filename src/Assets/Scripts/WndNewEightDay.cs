/*
 * Runs a seven-slot daily login reward: each claim advances a login counter, records the claim
 * date and grants an amount that cycles through the seven slots. OnData hides the claim buttons,
 * then uses the network timestamp to show either the claim and double-claim buttons or the
 * disabled button, storing the date in _nowDay for GetLoginReward to use. The seven
 * WndNewEightDayItem entries read the same counter and date to mark claimed and current slots.
 */
using UnityEngine;
public class WndNewEightDay : BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>
{
    /// <summary>
    /// Reward per slot, indexed by slot number minus one; the item class keeps an identical table
    /// for its labels, so both must change together.
    /// </summary>
    int[] _dayDatas = new int[] { 20, 30, 40, 50, 60, 60, 80 };
    /// <summary>
    /// Date value from the latest timestamp callback; it is written as the last claim date when a
    /// reward is taken.
    /// </summary>
    int _nowDay;

    WndNewEightDayItem _item_1;
    WndNewEightDayItem _item_2;
    WndNewEightDayItem _item_3;
    WndNewEightDayItem _item_4;
    WndNewEightDayItem _item_5;
    WndNewEightDayItem _item_6;
    WndNewEightDayItem _item_7;

    #region override
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, (GameObject obj) =>
        {
            OnClose();
        });

        CommonFunction.SetButtonClick(mono.objGet, (GameObject obj) =>
        {
            GetLoginReward(false);
        });

        // The double claim is granted only when the reward video callback fires.
        CommonFunction.SetButtonClick(mono.objDoubleGet, (GameObject obj) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.NULL, () =>
            {
                GetLoginReward(true);
            });
        });

        _item_1 = new WndNewEightDayItem(mono.dayItem_1);
        _item_2 = new WndNewEightDayItem(mono.dayItem_2);
        _item_3 = new WndNewEightDayItem(mono.dayItem_3);
        _item_4 = new WndNewEightDayItem(mono.dayItem_4);
        _item_5 = new WndNewEightDayItem(mono.dayItem_5);
        _item_6 = new WndNewEightDayItem(mono.dayItem_6);
        _item_7 = new WndNewEightDayItem(mono.dayItem_7);
    }

    void GetLoginReward(bool _isDouble)
    {
        int num = GameDataManager.PlayerLoginNum;
        num += 1;
        GameDataManager.PlayerLoginNum = num;
        // Saving the date before the OnData refresh makes the refresh treat today as claimed and
        // show the disabled button.
        GameDataManager.SystemLoginDate = _nowDay;

        int dayData = 0;
        // Maps the new count onto slots 1..7: a count of 7 gives 0, which is remapped to 7 (reward
        // 80, or 160 doubled); a count of 8 gives slot 1 (reward 20).
        num %= 7;
        if (num == 0) { num = 7; }

        dayData = _dayDatas[num - 1];
        if (_isDouble) { dayData *= 2; }

        OnData();
        CommonFunction.ProcessingPlayerCT(dayData);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedDot);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
    }

    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnClose();
    }

    #endregion override

    void OnData()
    {
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1017));

        CommonFunction.SetText(mono.txtGet_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1020));
        CommonFunction.SetText(mono.txtGetDisable_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1021));
        CommonFunction.SetText(mono.txtDoubleGet_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1019));

        CommonFunction.SetObjActive(mono.objGet, false);
        CommonFunction.SetObjActive(mono.objDoubleGet, false);
        CommonFunction.SetObjActive(mono.objGetDisable, false);

        // A date later than the stored claim date means today is still unclaimed.
        MgrNewMain.instance.OnGetNetWebTimeStamp((long l) =>
        {
            int lastTime = GameDataManager.SystemLoginDate;
            int nowTime = CommonFunction.GetDateTime(l);

            _nowDay = nowTime;

            if (nowTime > lastTime)
            {
                CommonFunction.SetObjActive(mono.objGet, true);
                CommonFunction.SetObjActive(mono.objDoubleGet, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.objGetDisable, true);
            }
        });



        _item_1.SetData();
        _item_2.SetData();
        _item_3.SetData();
        _item_4.SetData();
        _item_5.SetData();
        _item_6.SetData();
        _item_7.SetData();
    }
}
/// <summary>
/// One slot of the login reward row, identified by mono.itemId.
/// </summary>
public class WndNewEightDayItem : BaseSubWndItem<WndNewEightDayItemMono>
{
    int[] _dayDatas = new int[] { 20, 30, 40, 50, 60, 60, 80 };

    public WndNewEightDayItem(WndNewEightDayItemMono _mono) : base(_mono) { }

    public override void Show() { base.Show(); }
    public override void Hide() { base.Hide(); }
    public override void Discard() { base.Discard(); }

    public void SetData()
    {
        CommonFunction.SetObjActive(mono.objItemHadGet, false);
        CommonFunction.SetObjActive(mono.objToggleSign, false);

        // Before today's claim, the next slot is the count plus 1, mapped to 1..7: with a count of
        // 3, item 4 gets the toggle mark and items 1 to 3 get the claimed mark.
        MgrNewMain.instance.OnGetNetWebTimeStamp((long l) =>
        {
            int lastTime = GameDataManager.SystemLoginDate;

            if (CommonFunction.GetDateTime(l) > lastTime)
            {
                int nowNum = GameDataManager.PlayerLoginNum;
                nowNum += 1;
                nowNum %= 7;
                if (nowNum == 0) { nowNum = 7; }

                if (mono.itemId == nowNum)
                {
                    CommonFunction.SetObjActive(mono.objToggleSign, true);
                }
                else if (mono.itemId < nowNum)
                {
                    CommonFunction.SetObjActive(mono.objItemHadGet, true);
                }
            }
            else
            {
                // After today's claim, the count itself is the latest slot, so with a count of 4
                // items 1 to 4 show as claimed; a stored date of 0 or less leaves every item
                // unmarked.
                int nowNum = GameDataManager.PlayerLoginNum;
                nowNum %= 7;
                if (nowNum == 0) { nowNum = 7; }

                if (lastTime > 0)
                {
                    if (mono.itemId <= nowNum)
                    {
                        CommonFunction.SetObjActive(mono.objItemHadGet, true);
                    }
                }
            }
        });

        CommonFunction.SetText(mono.txtItemHadGet_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1021));

        string ss = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1018), mono.itemId);

        CommonFunction.SetText(mono.txtItemName, ss);

        // itemId must lie in 1..7 to index the reward table.
        CommonFunction.SetText(mono.txtItemCount, _dayDatas[mono.itemId - 1].ToString());
    }
}

/*
 * Popup that lists rewards in one of three modes. Show displays a single reward for information
 * only, with no claim buttons. ShowTimerTaskReward and ShowExtraReward display a '|'-separated
 * list of reward ids, optionally with multiplied counts, and show claim buttons. Each Show method
 * fills the slots through SetData and then calls OnOpen itself. A claim closes the popup and
 * passes the multiplier to the stored callback: 1 from the normal button, 2 after a rewarded ad.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndRewardInfo : BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>
{
    /// <summary>
    /// Reward slot views, indexed by reward position and reused across openings; extra ones are
    /// hidden.
    /// </summary>
    private List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();

    /// <summary>
    /// Set by ShowTimerTaskReward and ShowExtraReward, and called by RecvReward with the chosen
    /// multiplier.
    /// </summary>
    private Action<float> callback;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(WndRewardInfoMono _T2)
    {
        base.OnInit(_T2);

        lstReward.Clear();

        CommonFunction.SetButtonClick(mono.btnClose, obj => { OnClose(); });

        // The doubled claim runs only from the ad's completion callback.
        CommonFunction.SetButtonClick(mono.btnAdRecv, obj => {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Quest_Double, new Callback(()=> 
            {
                RecvReward(2f);
            }));
        });

        CommonFunction.SetButtonClick(mono.btnRecv, obj => {
            RecvReward();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();

        var layout = mono.transform as RectTransform;
        // Rebuilds the layout right away so the panel's size matches the content that was just
        // set.
        LayoutRebuilder.ForceRebuildLayoutImmediate(layout);

        CommonFunction.SetText(mono.txtRecv, 1016);
    }

    public void Show(int rewardId, int tip = 0)
    {
        // The id becomes a single-entry list. The first slot's name is then moved into the title
        // and cleared on the slot, so it is not shown twice.
        SetData(rewardId.ToString());
        CommonFunction.SetText(mono.txtTitle, mono.wndItemReward.txtName.text);
        CommonFunction.SetText(mono.wndItemReward.txtName, String.Empty);

        // The tip is a language id chosen by the caller, for example the locked or level-too-low
        // tip from the season pass row.
        CommonFunction.SetText(mono.txtTip, tip);
        CommonFunction.SetObjActive(mono.goBtn, false);
        CommonFunction.SetObjActive(mono.goSpace, true);

        OnOpen();
    }

    public void ShowTimerTaskReward(string reward, float multiple, Action<float> cb)
    {
        SetData(reward, multiple);
        CommonFunction.SetText(mono.txtTip, string.Empty);
        // Uses the same layout as ShowExtraReward except for the title and the buttons: the normal
        // claim button is shown here and the ad button is labelled with 1019.
        CommonFunction.SetText(mono.txtTitle, 2118);

        for (var i = 0; i < lstReward.Count; i++)
        {
            CommonFunction.SetText(lstReward[i].txtDesc, string.Empty);
        }

        CommonFunction.SetObjActive(mono.goBtn, true);
        CommonFunction.SetText(mono.txtAdRecv, 1019);
        CommonFunction.SetObjActive(mono.btnRecv, true);
        CommonFunction.SetObjActive(mono.goSpace, false);
        callback = cb;

        OnOpen();
    }

    public void ShowExtraReward(string reward, float multiple, Action<float> cb)
    {
        SetData(reward, multiple);
        CommonFunction.SetText(mono.txtTip, string.Empty);
        CommonFunction.SetText(mono.txtTitle, 2179);

        for (var i = 0; i < lstReward.Count; i++)
        {
            CommonFunction.SetText(lstReward[i].txtDesc, string.Empty);
        }

        CommonFunction.SetObjActive(mono.goBtn, true);
        CommonFunction.SetText(mono.txtAdRecv, 1016);
        // Only the ad button remains for claiming, and it is labelled with 1016.
        CommonFunction.SetObjActive(mono.btnRecv, false);
        CommonFunction.SetObjActive(mono.goSpace, false);
        callback = cb;

        OnOpen();
    }

    private void SetData(string data, float multiple = 1f)
    {
        var parent = mono.wndItemReward.transform.parent;
        var reward = ValueParseTool.ToInts(data, '|');
        for (var i = 0; i < reward.Length; i++)
        {
            var wnd = CommonFunction.GetNewItem(ref lstReward, i, parent);
            wnd.SetData(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(reward[i]));
            // The multiplier changes only the shown count, and only when it is not 1 and the count
            // is above 1. For example, Num 5 with multiple 1.5 shows "x7", while Num 1 stays as it
            // is.
            if (multiple != 1f && wnd.Num > 1)
            {
                CommonFunction.SetText(wnd.txtNum, "x" + Mathf.FloorToInt(wnd.Num * multiple));
            }

            wnd.gameObject.SetActive(true);
        }

        // Slots left over from an earlier, longer list are hidden.
        for (var i = reward.Length; i < lstReward.Count; i++)
        {
            lstReward[i].gameObject.SetActive(false);
        }
    }

    private void RecvReward(float multiple = 1f)
    {
        // The popup closes before the callback runs; `?.` skips the call when no callback was
        // stored.
        OnClose();
        callback?.Invoke(multiple);
    }
}

/*
 * One row of the season pass, showing a paid reward and a free reward for one pass level. SetData
 * stores the row data and draws the level badge, both reward items and the lock, claimed,
 * red-point and effect markers from MgrSeasonPass state. A click either claims through
 * MgrSeasonPass.GetSeasonReward and redraws the row, or opens WndRewardInfo with a tip when the
 * pass is locked or the level is not yet reached. Refresh redraws the row from the stored data.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndItemSPRewardMono : MonoBehaviour
{
    /// <summary>
    /// Paid track: the click target, the reward view, the title, the lock overlay, the claimed mark
    /// and the red point.
    /// </summary>
    public GameObject goPurchase;
    public WndItemRewardMono itemPurchase;
    public TextMeshProUGUI txtTitlePurchase;
    public GameObject goLockPurchase;
    public GameObject goRecvPurchase;
    public GameObject goRedPointPurchase;

    public GameObject goFx;

    [Space]
    public GameObject goFree;
    /// <summary>
    /// Free track: the same parts as the paid track, without a lock.
    /// </summary>
    public WndItemRewardMono itemFree;
    public TextMeshProUGUI txtTitleFree;
    public GameObject goRecvFree;
    public GameObject goRedPointFree;

    [Space]
    public Image imgLevel;
    public TextMeshProUGUI txtLevel;

    [Space]
    public GameObject goSplit;
    public GameObject goRecvTip;

    /// <summary>
    /// Set only by SetData; the claimed properties and both click handlers read it, so SetData must
    /// run before any click.
    /// </summary>
    public SeasonPassData Data { get; private set; }

    /// <summary>
    /// Claimed state of this row's paid reward; the free one below passes false.
    /// </summary>
    public bool IsPurchaseRecved => MgrSeasonPass.Instance.IsRewardRecved(Data.ID, true);

    public bool IsFreeRecved => MgrSeasonPass.Instance.IsRewardRecved(Data.ID, false);

    private void Awake()
    {
        CommonFunction.SetButtonClick(goPurchase, PurchaseReward1OnClick);

        CommonFunction.SetButtonClick(goFree, FreeRewardOnClick);
    }

    public void SetData(SeasonPassData data)
    {
        Data = data;

        // Rows with an ID above 0 show a level badge; other rows show the two track titles
        // instead.
        if (data.ID > 0)
        {
            // Badge group = ceil(ID / Part). With Part 10, IDs 1–10 use "SP_Level1" and ID 11 uses
            // "SP_Level2".
            var part = Mathf.CeilToInt((float)data.ID / BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Part);
            CommonFunction.SetText(txtLevel, data.ID.ToString());
            CommonFunction.SetObjActive(goSplit, ShowSplit(data.ID));
            CommonFunction.SetIcon(imgLevel, "SP_Level" + part);
        }
        else
        {
            CommonFunction.SetText(txtTitlePurchase, 2124);
            CommonFunction.SetText(txtTitleFree, 2125);
        }

        var reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(Data.Reward);
        if (reward != null)
        {
            itemPurchase.SetData(reward);
        }
        else
        {
            Debug.LogError("Reward Id " + Data.Reward + "不存在");
        }

        reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(Data.FreeReward);
        if (reward != null)
        {
            itemFree.SetData(reward);
        }
        else
        {
            Debug.LogError("Reward Id " + Data.FreeReward + "不存在");
        }

        CommonFunction.SetObjActive(goLockPurchase, !MgrSeasonPass.Instance.UnLock);

        CommonFunction.SetObjActive(goRecvPurchase, IsPurchaseRecved);

        CommonFunction.SetObjActive(goRecvFree, IsFreeRecved);

        // Runs after the claimed marks are set because it reads their activeSelf. Free: not
        // claimed and pass level at or above this row's ID. Paid: the same, and the pass must also
        // be unlocked.
        CommonFunction.SetObjActive(goRedPointFree, !goRecvFree.activeSelf && MgrSeasonPass.Instance.Data.Lv >= Data.ID);
        CommonFunction.SetObjActive(goRedPointPurchase, !goRecvPurchase.activeSelf && MgrSeasonPass.Instance.Data.Lv >= Data.ID && MgrSeasonPass.Instance.UnLock);

        // The claim tip appears when either track has a red point.
        CommonFunction.SetObjActive(goRecvTip, goRedPointFree.activeSelf || goRedPointPurchase.activeSelf);

        CommonFunction.SetObjActive(goFx, !String.IsNullOrEmpty(data.Tip));
    }

    /// <summary>
    /// Shows the divider on the row right after the player's level (level 4 marks row 5). At the
    /// final level, which is refList.Count - 1, the divider goes on that level's own row instead.
    /// </summary>
    private bool ShowSplit(int index)
    {
        var now = MgrSeasonPass.Instance.Data.Lv;

        if (now == index - 1)
            return true;

        if (now == BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.refList.Count - 1 && now == index)
            return true;

        return false;
    }

    private void PurchaseReward1OnClick(object obj)
    {
        if (IsPurchaseRecved)
            return;

        // Locked pass: show reward info with tip 2126, whatever the level.
        if (!MgrSeasonPass.Instance.UnLock)
        {
            BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.Show(Data.Reward, 2126);
        }
        else
        {
            if (MgrSeasonPass.Instance.Data.Lv >= Data.ID)
            {
                BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(goPurchase.transform.position, false);
                MgrSeasonPass.Instance.GetSeasonReward(Data.ID, true);
                // Redraws the row so the claimed mark and the red points reflect the claim.
                SetData(Data);
            }
            else
            {
                BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.Show(Data.Reward, 2109);
            }
        }
    }

    private void FreeRewardOnClick(object obj)
    {
        if (IsFreeRecved)
            return;

        if (MgrSeasonPass.Instance.Data.Lv >= Data.ID)
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(goFree.transform.position, false);

            MgrSeasonPass.Instance.GetSeasonReward(Data.ID, false);
            SetData(Data);
        }
        else
        {
            // Level not reached: show reward info with tip 2109 instead of claiming.
            BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.Show(Data.FreeReward, 2109);
        }
    }

    public void Refresh()
    {
        // Does nothing until SetData has supplied data.
        if (Data != null)
        {
            SetData(Data);
        }
    }
}

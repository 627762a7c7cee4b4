/*
 * Shows the levels that carry a pass reward in a scroll view and lets the player claim them one at
 * a time, in order. OnInit wires the buttons and the scroll renderer, and OnOpen sets the labels
 * and calls RefreshData. RefreshData builds lstPassReward, picks the index `current` and calls
 * RefreshState, which sets the tip and the claim button and fills the reward slots through
 * ShowRewardItem. A claim, made directly or after a rewarded ad, grants every entry of lstData and
 * stores the level in GameDataManager.LastReward. It then tweens the content to the next level and
 * runs RefreshState again. Closing makes WndNewMain update its pass reward display.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WndPassReward : BaseWndSingleton<WndPassReward, WndPassRewardMono>
{
    /// <summary>
    /// Levels whose PassReward is not empty, from GameDataManager.LastReward up to the last level.
    /// It is filled only while empty, so later opens reuse it until OnInit clears it.
    /// </summary>
    private List<LevelData> lstPassReward = new List<LevelData>();
    /// <summary>
    /// Pool of reward slot views. Entry 0 is mono.rewardMono itself, and later entries are clones
    /// of it that are kept and reused.
    /// </summary>
    private List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();
    /// <summary>
    /// Rewards of the level at `current`; RecvReward grants exactly these, so ShowRewardItem must
    /// have run for that level first.
    /// </summary>
    private List<RewardData> lstData = new List<RewardData>();

    /// <summary>
    /// Index into lstPassReward of the level whose reward is shown and can be claimed.
    /// </summary>
    private int current;

    public override void OnInit(WndPassRewardMono _T2)
    {
        base.OnInit(_T2);

        CommonFunction.SetButtonClick(mono.btnClose, obj => {
            OnClose();
        });

        CommonFunction.SetObjActive(mono.goRecv_IAP, false);
        CommonFunction.SetButtonClick(mono.btnRecv.gameObject, RecvOnClick);
        CommonFunction.SetButtonClick(mono.btnAdRecv, AdRecvOnClick, false);

        // The scroll view creates rows on demand and calls OnItemRender with each row's index.
        mono.scrollView.onItemRender.AddListener(OnItemRender);
        lstReward.Clear();
        lstPassReward.Clear();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void ShowRecvButton(bool value)
    {
        CommonFunction.SetObjActive(mono.goRecv, value);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetText(mono.txtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2028));
        CommonFunction.SetText(mono.txtReward, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2031));
        CommonFunction.SetText(mono.txtRecv, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1016));
        CommonFunction.SetText(mono.txtAdRecv, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1019));
        CommonFunction.SetText(mono.txtRecv_IAP, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1014));

        RefreshData();
    }

    public override void OnClose()
    {
        base.OnClose();

        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPassReward();
    }

    private void RefreshData()
    {
        if (lstPassReward.Count == 0)
        {
            // The loop starts at LastReward itself, so an already claimed level stays in the list
            // as the entry before the next claimable one; the upper bound is inclusive.
            for (var i = GameDataManager.LastReward; i <= BaseRefDataSingleton<RefLevelList, LevelData>.Instance.LastLevel; i++)
            {
                var level = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(i);
                if (level != null && !String.IsNullOrEmpty(level.PassReward))
                {
                    lstPassReward.Add(level);
                }
            }

            mono.scrollView.numItems = (uint)lstPassReward.Count;
        }

        // Selects the level after the last claimed one, capped at the final entry. If LastReward
        // sits at index 0, current is 1. If it is not in the list, FindIndex gives -1 and current
        // is 0. With 3 entries and LastReward at index 2, current stays 2, which RefreshState
        // shows as already claimed.
        current = Mathf.Min(lstPassReward.Count - 1, lstPassReward.FindIndex(x => x.Id == GameDataManager.LastReward) + 1);

        RefreshState();

        // The position is set directly, with no tween, before ForceRefresh, so the rows are drawn
        // at the selected level.
        mono.scrollView.content.anchoredPosition = GetContentPos(current);
        mono.scrollView.ForceRefresh();
    }

    private void OnItemRender(int index, Transform transform)
    {
        var item = transform.GetComponent<WndItemLevelMono>();

        SetItemData(item, lstPassReward[index]);
    }

    private void SetItemData(WndItemLevelMono wndItem, LevelData data)
    {
        CommonFunction.SetText(wndItem.txtLevel, data.Level.ToString());
        CommonFunction.SetText(wndItem.txtChapter, 2025, data.Chapter);
    }

    private Vector2 GetContentPos(int index)
    {
        // x = (item width + spacing) * (1 - index), with y kept. Index 1 gives 0, index 0 gives
        // one step right, and index 3 gives two steps left, so the chosen item lands where item 1
        // sits at offset zero.
        return new Vector2((mono.scrollView.itemSize.x + mono.scrollView.space.x) * (1 - index), mono.scrollView.content.anchoredPosition.y);
    }

    private void RefreshState()
    {
        // `current` must be a valid index here; RefreshData and RecvReward both cap it at Count -
        // 1.
        var level = lstPassReward[current];

        //检查是否已领
        if (level.Id == GameDataManager.LastReward)
        {
            CommonFunction.SetText(mono.txtRecvTip, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1021));
            ShowRecvButton(false);
        }
        //满足领取条件
        else if (level.Id < GameDataManager.CurrentLevel || GameDataManager.GameClear)
        {
            // A level can be claimed once its Id is below CurrentLevel or the whole game is
            // cleared; the tip is then emptied.
            CommonFunction.SetText(mono.txtRecvTip, string.Empty);
            ShowRecvButton(true);
        }
        //到下一章或者通关
        else
        {
            // Not yet reached: the tip is built from the level's chapter and level number, and the
            // claim button stays hidden.
            CommonFunction.SetText(mono.txtRecvTip, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2032, level.Chapter, level.Level));
            ShowRecvButton(false);
        }

        CommonFunction.SetText(mono.txtDesc, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2029, level.Chapter, level.Level));

        // Slots are rebuilt on every state change so that lstData always matches the level at
        // `current`.
        ShowRewardItem(level.PassReward);
    }

    private void ShowRewardItem(string drops)
    {
        lstData.Clear();
        // Ids are separated by ';' and empty parts are dropped, so "101;;102" yields two ids; ids
        // missing from RefRewardList are skipped.
        var ids = drops.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var id in ids)
        {
            var data = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(ValueParseTool.ToInt(id));
            if (data != null)
            {
                lstData.Add(data);
            }
        }

        // The template placed in the scene serves as the first slot, so no clone is made for a
        // single reward.
        if (lstReward.Count == 0)
            lstReward.Add(mono.rewardMono);

        for (var i = 0; i < lstData.Count; i++)
        {
            if (i >= lstReward.Count)
            {
                // New slots are parented under tranRewardGird with position and scale reset, so
                // they line up with the template.
                var item = GameObject.Instantiate(mono.rewardMono);
                item.transform.SetParent(mono.tranRewardGird);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                lstReward.Add(item);
            }

            lstReward[i].SetData(lstData[i], true, 0);
            lstReward[i].gameObject.SetActive(true);
        }

        // Slots beyond the current reward count are hidden, not destroyed, so a later level with
        // more rewards can reuse them.
        for (var i = lstData.Count; i < lstReward.Count; i++)
        {
            lstReward[i].gameObject.SetActive(false);
        }
    }

    private void RecvOnClick(GameObject go)
    {
        // The effect origin is set to the button before the rewards are added.
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnRecv.transform.position);
        RecvReward(1);
    }

    private void AdRecvOnClick()
    {
        // Nothing is granted unless the ad's callback runs; that path passes type 2 instead of 1.
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Common_StageReward, new Callback(()=> 
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnAdRecv.transform.position, false);
            RecvReward(2);
        }));
    }

    private void RecvReward(int type, float delay = 1f, float moveTm = 0.5f)
    {
        // Each reward is added with the given type: 1 from the normal button, 2 from the ad
        // button.
        for (var i = 0; i < lstData.Count; i++)
        {
            CommonFunction.AddNewReward(lstData[i], type);
        }

        ShowRecvButton(false);

        // The reward grid stays hidden while the content scrolls and comes back only once the
        // tween completes.
        mono.tranRewardGird.gameObject.SetActive(false);

        GameDataManager.LastReward = lstPassReward[current].Id;
        // At the last entry `current` does not move, so the following RefreshState sees Id ==
        // LastReward and shows the claimed state.
        current = Mathf.Min(current + 1, lstPassReward.Count - 1);

        // Waits `delay` seconds (1 by default), then moves the content over moveTm seconds (0.5 by
        // default) before refreshing the state for the new level.
        DOTween.To(() => mono.scrollView.content.anchoredPosition, x => mono.scrollView.content.anchoredPosition = x,
            GetContentPos(current), moveTm).SetDelay(delay).OnComplete(() =>
        {
            RefreshState();
            mono.tranRewardGird.gameObject.SetActive(true);
        });
    }
}

/*
 * Owns the full set of main-scene window singletons and a visibility stack of opened windows. Init
 * binds each window to its part of the WndNewMono hierarchy and optionally seeds the stack with
 * the main window; Destroy tears the same set down in the same order. AddBaseWnd hides every
 * window already on the stack when a new one is pushed, and DeleteBaseWnd re-shows whichever
 * window ends up on top, so the last list entry is the only visible one. Init needs
 * MgrNewMain.instance to exist, and each window added to Init also needs a matching line in
 * Destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class MgrNewUI : BaseMgrSingleton<MgrNewUI>
{
    /// <summary>
    /// Stack of opened windows, with the last element on top; Init replaces it with a new empty
    /// list.
    /// </summary>
    public List<BaseWnd> wndList;

    /// <summary>
    /// False while Init is binding windows and after Destroy; true only once every window in Init
    /// has been set up.
    /// </summary>
    public bool InitDown;
    public int wndListOpenCount;
   
    //初始化处理
    public void Init(WndNewMono _wndMono)
    {
        // A null mono leaves every window and the stack untouched.
        if (_wndMono == null)
        {
            return;
        }
        // Fills MgrNewMain's reference only when it is empty, so ReInit and Start, which pass that
        // same field back in, never overwrite it.
        if (MgrNewMain.instance.wndMono==null)
        {
            MgrNewMain.instance.wndMono = _wndMono;
        }
     
        InitDown = false;
        wndList = new List<BaseWnd>();
        // Some windows receive the child GameObject and others the mono component itself; each
        // argument form must match that window's OnInit signature.
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnInit(_wndMono.wndNewMainMono.gameObject);
        BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.OnInit(_wndMono.wndNewSettingMono.gameObject);
        BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.OnInit(_wndMono.wndNewEquipMono.gameObject);
        BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.OnInit(_wndMono.wndNewEquipCombineMono.gameObject);
        BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.OnInit(_wndMono.wndNewEquipInfoMono.gameObject);
        BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.OnInit(_wndMono.wndNewConfirmationMono.gameObject);
        BaseWndSingleton<WndNewConfirmation3, WndNewConfirmation3Mono>.Instance.OnInit(_wndMono.wndNewConfirmationMono3.gameObject);
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.OnInit(_wndMono.wndNewWaitMono.gameObject);
        BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.OnInit(_wndMono.wndNewHintMono);
        BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.OnInit(_wndMono.wndAdShopMono.gameObject);
        BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OnInit(_wndMono.wndChestRewardMono.gameObject);
        BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.OnInit(_wndMono.WndSelectLevelMono);
        
        BaseWndSingleton<WndPassReward, WndPassRewardMono>.Instance.OnInit(_wndMono.wndPassRewardMono);
        BaseWndSingleton<WndCombineResult, WndCombineResultMono>.Instance.OnInit(_wndMono.wndCombineResultMono);
        BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.OnInit(_wndMono.wndSeasonPassMono);
        BaseWndSingleton<WndSeasonPassUnlock, WndSeasonPassUnlockMono>.Instance.OnInit(_wndMono.wndSeasonPassUnlockMono);
        BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.OnInit(_wndMono.wndAddEnergyMono);
        BaseWndSingleton<WndEquipResolve, WndEquipResolveMono>.Instance.OnInit(_wndMono.wndEquipResolveMono);
        BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.OnInit(_wndMono.wndRewardInfoMono);
        BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.OnInit(_wndMono.wndTimerTaskMono);
        BaseWndSingleton<WndCommonInfo, WndCommonInfoMono>.Instance.OnInit(_wndMono.wndCommonInfoMono);
        BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.OnInit(_wndMono.wndAbilityMono);
        BaseWndSingleton<WndToutorial, WndToutorialMono>.Instance.OnInit(_wndMono.wndToutorialMono);
        BaseWndSingleton<WndReturnGame, WndReturnGameMono>.Instance.OnInit(_wndMono.wndReturnGameMono);
        BaseWndSingleton<WndTalent, WndTalentMono>.Instance.OnInit(_wndMono.wndTalentMono);
        BaseWndSingleton<WndTalentResult, WndTalentResultMono>.Instance.OnInit(_wndMono.wndTalentResultMono);
        BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>.Instance.OnInit(_wndMono.wndCurrencyExchangeMono);
        BaseWndSingleton<WndNewQuest, WndNewQuestMono>.Instance.OnInit(_wndMono.wndNewQuestMono);
        BaseWndSingleton<WndNewRank, WndNewRankMono>.Instance.OnInit(_wndMono.wndNewRankMono);
        BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>.Instance.OnInit(_wndMono.wndNewEightDayMono);
        BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnInit(_wndMono.wndNewOfflineMono);
        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnInit(_wndMono.wndNewPurchaseMono);
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnInit(_wndMono.wndNewCommonMono);
        BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.OnInit(_wndMono.wndNewSpeedUpMono);
        BaseWndSingleton<WndNewTicket, WndNewTicketMono>.Instance.OnInit(_wndMono.wndNewTicketMono);
        BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.OnInit(_wndMono.wndNewUnLockMono);
        BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono>.Instance.OnInit(_wndMono.wndNewUpgradeMono);
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.OnInit(_wndMono.wndNewGuidePanelMono);
        BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.OnInit(_wndMono.wndNewHandGuideMono);
        BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.OnInit(_wndMono.wndNewConfirmationMono2);
        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnInit(_wndMono.wndNewWaitMono3);
        
        
        // When the main window's mono is flagged isALLWnd, it becomes the bottom of the stack.
        // AddBaseWnd will then hide it, and DeleteBaseWnd will re-show it once everything above it
        // has closed.
        if (BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.isALLWnd)
        {
            wndList.Add(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance);
        }

        InitDown = true;
    }

    /// <summary>
    /// Lowers InitDown first, so code checking it sees the manager as unusable while teardown runs.
    /// The window list itself is left as it was.
    /// </summary>
    public void Destroy()
    {

        InitDown = false;
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewConfirmation3, WndNewConfirmation3Mono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.OnDestroy();
        BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.OnDestroy();
        BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OnDestroy();
        BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.OnDestroy();
        BaseWndSingleton<WndPassReward, WndPassRewardMono>.Instance.OnDestroy();
        BaseWndSingleton<WndCombineResult, WndCombineResultMono>.Instance.OnDestroy();
        BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.OnDestroy();
        BaseWndSingleton<WndSeasonPassUnlock, WndSeasonPassUnlockMono>.Instance.OnDestroy();
        BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.OnDestroy();
        BaseWndSingleton<WndEquipResolve, WndEquipResolveMono>.Instance.OnDestroy();
        BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.OnDestroy();
        BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.OnDestroy();
        BaseWndSingleton<WndCommonInfo, WndCommonInfoMono>.Instance.OnDestroy();
        BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.OnDestroy();
        BaseWndSingleton<WndToutorial, WndToutorialMono>.Instance.OnDestroy();
        BaseWndSingleton<WndReturnGame, WndReturnGameMono>.Instance.OnDestroy();
        BaseWndSingleton<WndTalent, WndTalentMono>.Instance.OnDestroy();
        BaseWndSingleton<WndTalentResult, WndTalentResultMono>.Instance.OnDestroy();
        BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewQuest, WndNewQuestMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewRank, WndNewRankMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewTicket, WndNewTicketMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.OnDestroy();
        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnDestroy();
    }
    
    public void Clear()
    {
    }


    
   


    /// <summary>
    /// Only windows already on the stack are hidden; showing the new window is left to the caller.
    /// Example: with Main and Equip on the stack, adding Info gives a count of 2, so Main and Equip
    /// are hidden. If the same window is already on the stack, its earlier entry falls inside the
    /// loop and it gets hidden too.
    /// </summary>
    public void AddBaseWnd(BaseWnd _baseWnd)
    {
        var _maxShow = wndList.Count;
        wndList.Add(_baseWnd);
        for (int i = 0; i < _maxShow; i++)
        {
            wndList[i].wnd.SetActive(false);
        }
    }

    /// <summary>
    /// List.Remove takes out the first matching entry only, then the new top is shown. Example:
    /// removing Info from Main, Equip, Info re-shows Equip. When nothing is left, nothing is shown,
    /// and a window not on the stack still causes the top to be re-shown.
    /// </summary>
    public void DeleteBaseWnd(BaseWnd _baseWnd)
    {
        wndList.Remove(_baseWnd);
        var _num =wndList.Count-1;
        if (_num>=0)
        {
            wndList[_num].wnd.SetActive(true);
        }
        
    }

    /// <summary>
    /// Empties the stack without changing any window's visibility.
    /// </summary>
    public void ClearBaseWnd()
    {
        wndList.Clear();
    }
}

/*
 * Holds Inspector-assigned references to many Wnd components and briefly blocks input on the
 * parent canvas each time it is enabled. OnEnable turns off the parent's GraphicRaycaster and
 * starts a coroutine that turns it back on after half a second; the parent must have that
 * component, or both steps throw. UIListener finds an AudioListener in the scene on first use and
 * caches it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class WndNewMono : MonoBehaviour
{
    private AudioListener _uiListener;
    public AudioListener UIListener
    {
        get
        {
            // Unity's null check also treats a destroyed listener as null, so a later access
            // searches the scene again.
            if (this._uiListener == null)
            {
                this._uiListener = GameObject.FindObjectOfType<AudioListener>();
            }
            return _uiListener;
        }
    }

    private void OnEnable()
    {
        GraphicRaycaster graphicRaycaster = this.transform.parent.transform.GetComponent<GraphicRaycaster>();
        graphicRaycaster.enabled = false;
        StartCoroutine(IE_ChangeMaster());
    }
    IEnumerator IE_ChangeMaster()
    {
        // WaitForSeconds runs on scaled time, so the delay stretches with Time.timeScale. If the
        // GameObject is deactivated first, the coroutine stops and the raycaster stays off until
        // the next enable.
        yield return new WaitForSeconds(0.5f);
        GraphicRaycaster graphicRaycaster = this.transform.parent.transform.GetComponent<GraphicRaycaster>();
        graphicRaycaster.enabled = true;
    }


    public WndNewMainMono wndNewMainMono;
    public WndNewSettingMono wndNewSettingMono;

    [Space]
    public WndNewConfirmationMono wndNewConfirmationMono;
    public WndNewConfirmation3Mono wndNewConfirmationMono3;
    public WneNewHintMono wndNewHintMono;
    public WndNewWaitMono wndNewWaitMono;

    [Space]
    public WndNewEquipMono wndNewEquipMono;
    public WndNewEquipCombineMono wndNewEquipCombineMono;
    public WndNewEquipInfoMono wndNewEquipInfoMono;
    public WndEquipResolveMono wndEquipResolveMono;

    [Space]
    public WndAdShopMono wndAdShopMono;
    public WndChestRewardMono wndChestRewardMono;
    public WndSelectLevelMono WndSelectLevelMono;
    public WndPassRewardMono wndPassRewardMono;
    public WndCombineResultMono wndCombineResultMono;
    public WndSeasonPassMono wndSeasonPassMono;
    public WndSeasonPassUnlockMono wndSeasonPassUnlockMono;
    public WndAddEnergyMono wndAddEnergyMono;
    public WndRewardInfoMono wndRewardInfoMono;
    public WndTimerTaskMono wndTimerTaskMono;
    public WndCommonInfoMono wndCommonInfoMono;
    public WndAbilityMono wndAbilityMono;
    public WndToutorialMono wndToutorialMono;
    public WndReturnGameMono wndReturnGameMono;

    public WndTalentMono wndTalentMono;
    public WndTalentResultMono wndTalentResultMono;

    public WndCurrencyExchangeMono wndCurrencyExchangeMono;

    [Space]
    public WndNewQuestMono wndNewQuestMono;
    public WndNewRankMono wndNewRankMono;
    public WndNewEightDayMono wndNewEightDayMono;
    public WndNewOfflineMono wndNewOfflineMono;
    public WndNewPurchaseMono wndNewPurchaseMono;
    public WndNewCommonMono wndNewCommonMono;
    public WndNewSpeedUpMono wndNewSpeedUpMono;
    public WndNewTicketMono wndNewTicketMono;
    public WndNewUnLockMono wndNewUnLockMono;
    public WndNewUpgradeMono wndNewUpgradeMono;
    public WndNewGuidePanelMono wndNewGuidePanelMono;
    public WndNewHandGuideMono wndNewHandGuideMono;
    /// <summary>
    /// Holds the same component type as wndNewConfirmationMono but is a separate reference, so
    /// callers pick the instance by field name.
    /// </summary>
    public WndNewConfirmationMono wndNewConfirmationMono2;
    public WndNewWaitMono2 wndNewWaitMono3;

}

/*
 * Ticket window. After a completed reward video, the ad button adds one to PlayerRecordsCount,
 * broadcasts a battle-record refresh and closes. OnOpen fills the title, the ad label and the
 * price text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndNewTicket : BaseWndSingleton<WndNewTicket, WndNewTicketMono>
{

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, (obj) => 
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnAds, (obj) =>
        {
            // The increment and broadcast run only from the video's completion callback, never on
            // the click itself.
            AdsManager.instance.ShowRewardVideo(ADType.NULL, () =>
            {
                GameDataManager.PlayerRecordsCount++;
                MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
                OnClose();
            });
        });
        CommonFunction.SetButtonClick(mono.btnDiamond, (obj) => 
        {
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
    }

    public override void OnClose()
    {
        base.OnClose();

    }

    private void OnData()
    {
        CommonFunction.SetText(mono.txtTitleDesc_Langugae, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1060));
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1059));
        CommonFunction.SetText(mono.txtAds_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1061));
        CommonFunction.SetText(mono.txtDiamond, _currCT.ToString());
    }

    /// <summary>
    /// This value is used only as the displayed price text in OnData.
    /// </summary>
    private int _currCT = 10;
}

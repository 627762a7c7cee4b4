/*
 * Offline-reward window whose buttons all close it and then start a gold fly effect. The ad button
 * waits for a reward video before doing so. OnOpen resets the stored gold string to "0". OnData
 * fills the localized labels and shows that stored string.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class WndNewOffline : BaseWndSingleton<WndNewOffline, WndNewOfflineMono>
{
    private int _diamond = 10;
    private string _offlineGold = "0";

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        // The close and diamond buttons run identical steps: the window closes first, then the
        // effect flies whatever _offlineGold holds at click time.
        CommonFunction.SetButtonClick(mono.objClose, (obj) =>
        {
            OnClose();
            CommonFunction.GoldFlyEffect(_offlineGold);
        });
        CommonFunction.SetButtonClick(mono.objDiamond, (obj) =>
        {
            OnClose();
            CommonFunction.GoldFlyEffect(_offlineGold);
        });
        CommonFunction.SetButtonClick(mono.objAds, (obj) =>
        {
            // Closing and the effect run only inside the video's completion callback; the amount
            // is passed through CommonFunction.GoldParams with 2 before flying.
            AdsManager.instance.ShowRewardVideo(ADType.NULL, () =>
            {
                OnClose();
                CommonFunction.GoldFlyEffect(CommonFunction.GoldParams(_offlineGold, 2));
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        _offlineGold = "0";
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void OnData(long _offlineTimes)
    {
        CommonFunction.SetText(mono.txtTitleName,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1044));
        CommonFunction.SetText(mono.txtTitleDesc,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1045));
        CommonFunction.SetText(mono.txtDiamond_Language,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1040));
        CommonFunction.SetText(mono.txtAds_Language,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1047));

        // Shows the same string the buttons later pass to the fly effect.
        CommonFunction.SetText(mono.txtGoldNum, _offlineGold);
    }
}

/*
 * Energy purchase window with two paths. Diamonds: after confirmation, pay 100 diamonds for 20
 * energy. Video: a rewarded video gives 5 energy. Video claims are limited by a counter stored in
 * GameDataManager. Every refresh first fetches network time. The counter is reset to 4 once at
 * least one day separates that time from the time of the last video claim.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
public class WndAddEnergy : BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>
{
    /// <summary>
    /// ByVideo and ByDiamond are energy amounts; DiamondCast is the diamond price. All three also
    /// feed the confirmation text and button labels.
    /// </summary>
    const int ByVideo = 5;
    const int ByDiamond = 20;
    const int DiamondCast = 100;

    private Timer timer;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(WndAddEnergyMono _T2)
    {
        base.OnInit(_T2);
        //关闭
        CommonFunction.SetButtonClick(mono.goClose, (UnityEngine.GameObject obj) =>
        {
            OnClose();
        });
        //钻石领取
        CommonFunction.SetButtonClick(mono.btnDiamond, (UnityEngine.GameObject obj) =>
        {
            //消耗钻石确认
            BaseWndSingleton<WndNewConfirmation3, WndNewConfirmation3Mono>.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2099, DiamondCast, ByDiamond),
            () =>
            {
                // Energy is granted only inside the callback passed to ProcessingPlayerCT, after
                // the diamond step.
                CommonFunction.ProcessingPlayerCT(DiamondCast, false, () =>
                {
                    BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnDiamond.transform.position);
                    CommonFunction.ProcessingPlayerEnergy(ByDiamond, true);
                });
            });
        });
        //视频领取
        CommonFunction.SetButtonClick(mono.btnVideo, (UnityEngine.GameObject obj) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Common_Energy, () =>
            {
                // After the video, network time is fetched. The counter is decremented, and that
                // time is stored as the last claim time, which the daily reset in RefreshUI(long)
                // compares against.
                MgrNewMain.instance.OnGetNetWebTimeStamp((dt) =>
                {
                    BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnVideo.transform.position);
                    CommonFunction.ProcessingPlayerEnergy(ByVideo, true);


                    //视频领取次数更新
                    GameDataManager.Energy_AdCount--;
                    GameDataManager.EnergyAdCounter = dt;
                    RefreshUI(dt);
                }, true);
            });
        });
        CommonFunction.SetText(mono.txtVideoGet, "X" + ByVideo);
        CommonFunction.SetText(mono.txtDiamondGet, "X" + ByDiamond);
        CommonFunction.SetText(mono.txtDiamondCast, DiamondCast.ToString());
    }
    public override void OnOpen()
    {
        base.OnOpen();
        RefreshUI();
    }

    private void RefreshUI()
    {
        // The overload without a time only fetches network time and forwards it to
        // RefreshUI(long).
        MgrNewMain.instance.OnGetNetWebTimeStamp(RefreshUI, true);
    }

    private void RefreshUI(long dt)
    {
        //视频领取次数获取
        if (CommonFunction.GetDays(dt, GameDataManager.EnergyAdCounter) >= 1)
        {
            GameDataManager.Energy_AdCount = 4;
        }
        int adCounts = GameDataManager.Energy_AdCount;
        CommonFunction.SetText(mono.txtVideoCount, adCounts.ToString());
        CommonFunction.SetText(mono.txtTitle, 2097);
        CommonFunction.SetText(mono.txtVideoTimes,2098);

        // With no claims left the video block is grayed and the count badge hidden.
        CommonFunction.SetGray(mono.goVideo, adCounts == 0, false);
        CommonFunction.SetObjActive(mono.goVideoCount, adCounts > 0);
    }
    public override void OnClose()
    {
        base.OnClose();
    }
}

/*
 * Drives the on-screen text of a guided match. Opening disables the main window's UI listener,
 * fills the localized texts and asks LaunchManager to create a room of the stored room type.
 * SetGuideTxtStep and ShowCountDownTxt then update the tips and the countdown during the guide.
 * The close button marks the guide as done, broadcasts HandGuide_Close and closes both this panel
 * and WndNewHandGuide.
 */
using UnityEngine;
using TMPro;

public class WndNewGuidePanel : BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.CloseBtn, Close);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        MgrNewMain.instance.wndMono.UIListener.enabled = false;
        mono.CloseBtnTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1023);
        mono.GuideTxtObj.SetActive(true);
        mono.TitleTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200302);
        LaunchManager.instance.CreateRoomWithMyOptions(GameDataManager.RoomType);
    }

    public void SetGuideTxtStep(int step)
    {
        CommonFunction.SetText(mono.TipsTxt, CommonFunction.GetMovieGuideString(step));
    }

    public void ShowCountDownTxt(int txt)
    {
        // While HandGuideLevel is 0, the countdown shows and the close button stays hidden; once
        // Close has set it to 1, any countdown call shows the close button instead.
        if (GameDataManager.HandGuideLevel == 0)
        {
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.TxtCountDownTime.text = txt.ToString();
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CountDownObj.SetActive(true);
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CloseBtn.SetActive(false);
        }
        else
            ShowBtn();
    }

    public void ShowBtn()
    {
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CountDownObj.SetActive(false);
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CloseBtn.SetActive(true);
        mono.TipsObj.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    void Close(GameObject go)
    {
        // Set before the broadcast, so listeners and later countdown calls already see the guide
        // as finished.
        GameDataManager.HandGuideLevel = 1;
        mono.CountDownObj.SetActive(false);
        mono.CloseBtn.SetActive(false);
        mono.GuideTxtObj.SetActive(false);
        GameModeManager.Instance.GameMode.Notify.broadcast((ushort)ESignalName.SignalEvent.HandGuide_Close);
        BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.OnClose();
        OnClose();
    }
}

/*
 * Two confirmation dialogs that share WndNewConfirmationMono. Show sets the OK caption and the
 * message, stores the OK callback and opens the dialog. WndNewConfirmation runs the callback and
 * then clears it, and it stays open unless the callback closes it. WndNewConfirmation2 keeps its
 * callback public and does not clear it, so callers such as WndNewCommon.AddBattleBuff close the
 * dialog and null the callback themselves. The close button or the background closes either dialog
 * without running the callback.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class WndNewConfirmation : BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>
{
    private Callback _clickOK;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnClose, OnClickClose);
        CommonFunction.SetButtonClick(mono.objCloseBg, OnClickClose);
        CommonFunction.SetButtonClick(mono.btnOK, OnClickOK);
    }
    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    void OnClickClose(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        OnClose();
    }

    void OnClickOK(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        _clickOK();
        _clickOK = null;
    }

    public void Show(string content, Callback ClickOk)
    {
        CommonFunction.SetText(mono.txtOK_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1107));
        CommonFunction.SetText(mono.txtMessage, content);
        // Replaces any callback left from an earlier Show; the texts are set before OnOpen so the
        // dialog opens with the new content.
        _clickOK = ClickOk;
        OnOpen();
    }
}


public class WndNewConfirmation2 : BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>
{
    public Callback _clickOK;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnClose, OnClickClose);
        CommonFunction.SetButtonClick(mono.objCloseBg, OnClickClose);
        CommonFunction.SetButtonClick(mono.btnOK, OnClickOK);
    }
    public override void OnOpen()
    {
        // Unlike the first dialog, this one plays the click sound when it opens rather than when
        // it closes.
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnOpen();
    }
    public override void OnClose()
    {
        base.OnClose();
    }
    void OnClickClose(GameObject obj)
    {
        OnClose();
    }
    void OnClickOK(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        _clickOK();
    }
    public void Show(string content, Callback ClickOk)
    {
        CommonFunction.SetText(mono.txtOK_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200202));
        CommonFunction.SetText(mono.txtMessage, content);
        _clickOK = ClickOk;
        OnOpen();
    }
}

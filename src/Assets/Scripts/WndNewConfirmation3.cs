/*
 * Shows a yes/cancel confirmation with a given message and runs a caller's callback on yes. Show
 * fills the localized button labels and the message, stores the callback in _clickOK and opens the
 * window. OK invokes the callback, clears it and closes; cancel just closes.
 */
using UnityEngine;

public class WndNewConfirmation3 : BaseWndSingleton<WndNewConfirmation3, WndNewConfirmation3Mono>
{
    #region callback

    /// <summary>
    /// Set by each Show call and cleared after OK runs it, so one Show call runs the callback at
    /// most once.
    /// </summary>
    public Callback _clickOK;

    #endregion callback


    #region Override

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnYes, OnClickOK);
        CommonFunction.SetButtonClick(mono.btnCancel, OnClickClose);
    }

    public override void OnOpen()
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    #endregion Override
    #region Button
    void OnClickClose(GameObject obj)
    {
        OnClose();
    }

    void OnClickOK(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");

        // With no stored callback, OK only plays the click sound and the window stays open.
        if (_clickOK != null)
        {
            _clickOK();
            _clickOK = null;
            OnClose();
        }
    }

    #endregion Button

    public void Show(string content, Callback ClickOk)
    {
        CommonFunction.SetText(mono.txtYes_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1201));
        CommonFunction.SetText(mono.txtCancel_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1202));
        CommonFunction.SetText(mono.txtMessage, content);

        _clickOK = ClickOk;

        OnOpen();
    }
}

/*
 * Shows a short message that closes itself: each Show sets the text and opens the window, which
 * starts a timer of 1000 that calls OnClose.
 */
using UnityEngine;

public class WndNewHint : BaseWndSingleton<WndNewHint, WneNewHintMono>
{
    bool _isWindow = false;

    TimerSystem.TimerBase _thisTimer;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        _thisTimer = null;
        _thisTimer = TimerSystem.Inst.AddTimer(1000, () =>
        {
            OnClose();
        });
    }

    public override void OnClose()
    {
        base.OnClose();

        // Removing the timer keeps it from firing OnClose again after a manual close.
        if (_thisTimer != null)
            TimerSystem.Inst.Remove(_thisTimer);
    }

    public void Show(int languageId)
    {
        CommonFunction.SetText(mono.txtMessage, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(languageId));

        OnOpen();
    }

    /// <summary>
    /// Shows a literal message instead of looking up a language id.
    /// </summary>
    public void Show(string _msg)
    {
        CommonFunction.SetText(mono.txtMessage, _msg);

        OnOpen();
    }
}

/*
 * Wait window whose only addition to the base behaviour is setting a localized label when it
 * opens.
 */
using UnityEngine;

using UnityEngine.EventSystems;

using UnityEngine.UI;

using DG.Tweening;

using UnityEngine.SceneManagement;

public class WndNewWait4 : BaseWndSingleton<WndNewWait4, WndNewWaitMono4>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetText(mono.txtWait_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1079));
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}

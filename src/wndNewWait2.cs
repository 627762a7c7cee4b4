/*
 * Wait window that adds nothing to the base open and close handling.
 */
using UnityEngine;

using UnityEngine.EventSystems;

using UnityEngine.UI;

using DG.Tweening;

using UnityEngine.SceneManagement;

public class WndNewWait2 : BaseWndSingleton<WndNewWait2, WndNewWaitMono2>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}

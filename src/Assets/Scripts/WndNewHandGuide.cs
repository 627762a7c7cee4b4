/*
 * Window with no behaviour of its own; each override just forwards to the base window.
 */
using UnityEngine;
public class WndNewHandGuide : BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>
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

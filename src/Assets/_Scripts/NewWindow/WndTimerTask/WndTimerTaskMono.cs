/*
 * Holds the grid and row template for the timed-task window, and on opening as a child window
 * starts its logic and registers drag handling.
 */
using UnityEngine;

public class WndTimerTaskMono : BaseMono
{
    [Space]
    public Transform tranGrid;

    public WndItemTimerTaskMono wndItemTimerTask;

    public override void OpenAsMdiWnd()
    {
        base.OpenAsMdiWnd();
        BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.OnOpen();
        ScrollRepeater.RegistOnDrag(this, false);
    }
}

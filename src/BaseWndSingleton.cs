/*
 * Gives each window type one lazily created instance reached through Instance, with its BaseMono
 * fetched from the window GameObject during OnInit. For monos flagged isALLWnd, opening and
 * closing keep MgrNewUI's window list in step, adding or deleting at most one entry.
 */
using UnityEngine;

//窗口单例：OnInit 时拿到场景里窗口的 Mono
public class BaseWndSingleton<T1, T2> : BaseWnd where T1 : BaseWndSingleton<T1, T2>, new() where T2 : BaseMono
{
    private static T1 _instance;

    public static T1 Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access, before any OnInit, so mono stays null until OnInit
                // runs.
                _instance = new T1();
            }
            return _instance;
        }
    }

    public T2 mono;

    public virtual void OnInit(T2 _T2)
    {
        OnInit(_T2.gameObject);
    }

    public override void OnInit(GameObject _wnd)
    {
        // Looked up before base.OnInit runs; a missing component leaves mono null, which OnOpen
        // and OnClose tolerate.
        mono = _wnd.GetComponent<T2>();
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        if (mono != null && mono.isALLWnd && BaseMgrSingleton<MgrNewUI>.Instance.wndList != null && !BaseMgrSingleton<MgrNewUI>.Instance.wndList.Contains(this))
        {
            BaseMgrSingleton<MgrNewUI>.Instance.AddBaseWnd(this);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        if (mono != null && mono.isALLWnd && BaseMgrSingleton<MgrNewUI>.Instance.wndList != null && BaseMgrSingleton<MgrNewUI>.Instance.wndList.Contains(this))
        {
            BaseMgrSingleton<MgrNewUI>.Instance.DeleteBaseWnd(this);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}

/*
 * OnInit must come first: it stores the object and calls AddListener. OnDestroy calls
 * RemoveListener and drops the object, after which OnOpen and OnClose do nothing. isOpen changes
 * only while an object is held.
 */
using UnityEngine;

//窗口基类：持有窗口的GameObject，打开/关闭即显示/隐藏
public class BaseWnd
{
    public GameObject wnd;
    public bool isOpen;

    public virtual void OnInit(GameObject _wnd)
    {
        wnd = _wnd;
        AddListener();
    }

    public virtual void OnOpen()
    {
        if (wnd == null)
        {
            return;
        }
        isOpen = true;
        wnd.SetActive(true);
    }

    public virtual void OnClose()
    {
        if (wnd == null)
        {
            return;
        }
        isOpen = false;
        wnd.SetActive(false);
    }

    public virtual void OnDestroy()
    {
        RemoveListener();
        isOpen = false;
        wnd = null;
    }

    protected virtual void AddListener()
    {
    }

    protected virtual void RemoveListener()
    {
    }
}

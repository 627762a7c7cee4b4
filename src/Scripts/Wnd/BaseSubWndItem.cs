/*
 * Adds show, hide and discard to a window item. Show and Hide toggle baseWnd, and Discard destroys
 * it and clears both references, so the item is unusable afterwards.
 */
using UnityEngine;

public class BaseSubWndItem<T> : BaseWndItem<T> where T : BaseMono
{
    public BaseSubWndItem(T _mono) : base(_mono)
    {
    }

    public virtual void Show()
    {
        baseWnd.SetActive(true);
    }

    public virtual void Hide()
    {
        baseWnd.SetActive(false);
    }

    public virtual void Discard()
    {
        Object.Destroy(baseWnd);
        baseWnd = null;
        mono = null;
    }
}

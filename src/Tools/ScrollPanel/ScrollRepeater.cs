/*
 * RegistOnDrag adds at most one ScrollRepeater to the given scroll's object, or else to the
 * window's own object. It can also add one to every ScrollRect below the window, inactive ones
 * included. Forwarded drags go to ScrollPanel.instance, so ScrollPanel.Init must already have run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//分页上的横向拖动转给主界面分页栏去翻页，竖向拖动留给分页自己滚动
public class ScrollRepeater : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerUpHandler
{
    private bool _repeat;

    //inChildren：分页里的滚动列表也一起注册
    public static void RegistOnDrag(BaseMono mono, bool inChildren)
    {
        RegistOnDrag(mono, null, inChildren);
    }

    public static void RegistOnDrag(BaseMono mono, ScrollRect scroll, bool inChildren)
    {
        Regist(scroll != null ? scroll.gameObject : mono.gameObject);
        if (inChildren)
        {
            foreach (ScrollRect child in mono.GetComponentsInChildren<ScrollRect>(true))
            {
                Regist(child.gameObject);
            }
        }
    }

    private static void Regist(GameObject go)
    {
        if (go.GetComponent<ScrollRepeater>() == null)
        {
            go.AddComponent<ScrollRepeater>();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Decided once per gesture: a delta of (-8, 3) forwards, (2, 9) does not, and a tie stays
        // vertical.
        _repeat = Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_repeat)
        {
            ScrollPanel.instance.OnDrag(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_repeat)
        {
            // Cleared so that a later tap without a drag does not end a page turn.
            _repeat = false;
            ScrollPanel.instance.OnEndDrag();
        }
    }
}

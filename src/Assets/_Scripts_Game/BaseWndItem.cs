/*
 * Pairs a sub-item component with its GameObject, captured once at construction.
 */
using UnityEngine;

//窗口里的子项：包一个子项的 Mono 和它的 GameObject
public class BaseWndItem<T> where T : MonoBehaviour
{
    public T mono;
    public GameObject baseWnd;

    public BaseWndItem(T _mono)
    {
        mono = _mono;
        baseWnd = _mono.gameObject;
    }
}

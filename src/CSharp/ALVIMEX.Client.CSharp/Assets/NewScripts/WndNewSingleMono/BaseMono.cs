/*
 * Base component for windows, with empty virtual hooks for opening as a tab and for tab selection.
 */
using UnityEngine;

//窗口的场景组件基类
public class BaseMono : MonoBehaviour
{
    //全屏窗口：打开时压栈并隐藏下面的全屏窗口
    public bool isALLWnd;

    //作为主界面分页被打开
    public virtual void OpenAsMdiWnd()
    {
    }

    public virtual void OnMdiSelected(bool value)
    {
    }
}

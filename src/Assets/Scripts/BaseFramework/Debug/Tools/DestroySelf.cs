/*
 * Destroys the GameObject that is this component's parent rather than its own, taking this object
 * along with it.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    /// <summary>
    /// 防止动效有动画卡顿，所以动效选择直接销毁父物体
    /// </summary>
    public void DestroyParent()
    {
        Destroy(transform.parent.gameObject);
    }

   
}

/*
 * Each LateUpdate adds a Canvas if there is none and forces its sorting order to order, so changes
 * show on the next frame.
 */
using UnityEngine;

//让物体按 order 显示在其他界面之上
public class CustomDepth : MonoBehaviour
{
    public int order;

    private void LateUpdate()
    {
        Canvas canvas = GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = gameObject.AddComponent<Canvas>();
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = order;
    }
}

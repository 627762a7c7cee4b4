/*
 * Sends pointer down and pointer up on this UI element to virtual hooks. By default, down flips
 * toggleImgObj's active state and up does nothing, leaving both for subclasses to override.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToggleItemBase : MonoBehaviour,IPointerUpHandler,IPointerDownHandler
{
    public GameObject toggleImgObj;

    public void OnPointerUp(PointerEventData eventData)
    {
        OnToggleClickUp();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnToggleClickDown();
    }

    public virtual void OnToggleClickUp()
    {
        
    }

    public virtual void OnToggleClickDown()
    {
        toggleImgObj.SetActive(!toggleImgObj.activeSelf);
    }
}

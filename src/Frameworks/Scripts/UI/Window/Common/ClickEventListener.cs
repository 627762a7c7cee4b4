using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Listener for clicks. Recommended method of usage is to add it to the object's prefab.
/// </summary>
public class ClickEventListener : MonoBehaviour, IPointerClickHandler
{
  public EventTriggerListener.VoidDelegate onClick;


  /// <summary>
  /// Returns the existing listener or adds one, so repeated calls on one object share an instance.
  /// </summary>
  public static ClickEventListener Get(GameObject go)
  {
    ClickEventListener listener = go.GetComponent<ClickEventListener>();
    if (listener == null)
    {
      listener = go.AddComponent<ClickEventListener>();
    }

    return listener;
  }

  private Action<object> callback;
  private object param;

  /// <summary>
  /// Replaces any earlier callback and parameter; only the latest registration fires.
  /// </summary>
  public void RegistOnClick(Action<object> cb, object obj = null)
  {
    callback = cb;
    param = obj;
  }

  /// <summary>
  /// When the object is clicked, invoke the registered callback and the click delegate.
  /// </summary>
  public void OnPointerClick(PointerEventData eventData)
  {
    // The registered callback runs before onClick, and either may be absent.
    if (callback != null)
    {
      callback.Invoke(param);
    }

    if (this.onClick != null)
    {
      this.onClick(gameObject);
    }
  }
}

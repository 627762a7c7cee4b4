/*
 * Runs a one-shot close callback, if one is set, then deactivates its game object.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class Panel_Close : MonoBehaviour
{
    System.Action PanelClose;
    public void moveCompleted()
    {
        if (PanelClose != null)
        {
            PanelClose();
            // Cleared after the call so the callback runs only once.
            PanelClose = null;
        }
        gameObject.SetActive(false);
    }
}

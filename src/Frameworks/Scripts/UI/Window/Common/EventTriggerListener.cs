/*
 * Declares one delegate type that takes a GameObject.
 */
using UnityEngine;

public static class EventTriggerListener
{
    public delegate void VoidDelegate(GameObject go);
}

/*
 * Toast display lengths; SHORT is 0 and LONG is 1.
 */
using UnityEngine;
using IO.Operations;

public enum ToastType
{
    SHORT,
    LONG,
};

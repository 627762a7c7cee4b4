/*
 * Forces the layout under a RectTransform to rebuild when enabled, then again at the end of every
 * frame while its width stays above zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RebuildLayout : MonoBehaviour
{
    public RectTransform rectTransform;

    void OnEnable()
    {
        if (rectTransform == null)
        {
            rectTransform = transform as RectTransform;
        }
        StartCoroutine(UpdateLayout(rectTransform));
    }

    IEnumerator UpdateLayout(RectTransform rect)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
        yield return new WaitForEndOfFrame();
        // Disabling the object stops this coroutine, and OnEnable starts a fresh one.
        while (rect.rect.width > 0)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            yield return new WaitForEndOfFrame();
        }
    }
}

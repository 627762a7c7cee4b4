/*
 * Plays a one-shot sound through MgrMusic.Instance when the object is enabled and again when it is
 * clicked, each using its own optional clip.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PlaySound : MonoBehaviour, IPointerClickHandler
{
    public AudioClip EnableClip;
    public AudioClip ClickClip;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ClickClip != null)
        {
            MgrMusic.Instance.PlayClipByShot(ClickClip, 1, 0);
        }
    }
    /// <summary>
    /// Unity calls this on every activation, so re-enabling the object replays the clip.
    /// </summary>
    private void OnEnable()
    {
        if (EnableClip != null)
        {
            MgrMusic.Instance.PlayClipByShot(EnableClip, 1, 0);
        }
    }
}

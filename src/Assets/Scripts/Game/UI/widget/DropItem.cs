/*
 * Animates a UI drop icon that starts where a world position appears on screen, shifted by offset.
 * It first moves by move over 0.2 s, then flies to `to` in 0.35 s while spinning. At the end it
 * runs the callback, clears Active and hides itself. SetUpdate(true) makes the tweens run even
 * when Time.timeScale is 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DropItem : MonoBehaviour
{
    public Image Icon;

    public bool Active { get; private set; }
    protected Action callback = null;
    public void Init(RewardType type, Vector3 from, Vector3 offset, Vector3 move, Vector3 to, Action cb = null)
    {
        Active = true;
        callback = cb;
        WorldToScreenPoint(transform as RectTransform, from);
        transform.localPosition += offset;
        this.gameObject.SetActive(true);

        // Stops tweens left over from a previous use of this item before starting new ones.
        transform.DOKill();

        transform.localEulerAngles = Vector3.zero;
        // A zero move skips the first phase, so the flight starts without delay.
        float dur1 = move == Vector3.zero ? 0 : 0.2f;
        transform.DOLocalMove(transform.localPosition + move, dur1).SetUpdate(true);
        transform.DOMove(to, 0.35f).SetDelay(dur1).OnComplete(OnComplete).SetUpdate(true);
        // Spins in quarter-length steps: 0.05 s repeated 4 times fills the 0.2 s move phase.
        transform.DOLocalRotate(Vector3.up * 75, dur1 * 0.25f).SetLoops(4, LoopType.Restart).SetUpdate(true);
    }
    private void OnComplete()
    {
        callback?.Invoke();
        Active = false;
        transform.DOKill();
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shared output buffer reused by every call.
    /// </summary>
    private static Vector3 screenPoint;

    public static void WorldToScreenPoint(RectTransform rectTrans, Vector3 posInWorld)
    {
        Vector2 pos = Camera.main.WorldToScreenPoint(posInWorld);
        // A null camera suits a screen-space overlay canvas; if the conversion fails, the icon is
        // placed at the world origin.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, pos, null, out screenPoint))
        {
            rectTrans.position = screenPoint;
        }
        else
        {
            rectTrans.position = Vector3.zero;
        }
    }
}

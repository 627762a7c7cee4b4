/*
 * SetTweenerTime stores the duration, kills running tweens on this transform, snaps scale to zero
 * and tweens it to uniform scale one.
 */
using DG.Tweening;
using UnityEngine;

//特效启用时在 tweenerTime 内从无放大到原大小
public class ScaleTween : MonoBehaviour
{
    public float tweenerTime = 1f;

    public void SetTweenerTime(float time)
    {
        tweenerTime = time;
        transform.DOKill();
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, tweenerTime);
    }
}

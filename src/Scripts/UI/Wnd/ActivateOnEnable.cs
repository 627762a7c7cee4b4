/*
 * Scales the object from zero to one with DOTween every time it is enabled, and on request shrinks
 * it to zero and then runs a callback.
 */
using DG.Tweening;
using UnityEngine;

namespace Framework
{
    //启用时从无放大出现，关闭时缩小消失
    public class ActivateOnEnable : MonoBehaviour
    {
        public float duration = 0.25f;

        private void OnEnable()
        {
            transform.DOKill();
            transform.localScale = Vector3.zero;
            transform.DOScale(1f, duration);
        }

        public void CloseAnimation(Callback callback)
        {
            transform.DOKill();
            // The object stays active at scale zero. The callback runs only when the tween
            // completes, so a later DOKill on this transform skips it.
            transform.DOScale(0f, duration).OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}

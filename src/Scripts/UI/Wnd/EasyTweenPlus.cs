/*
 * Restarts a DOTween scale on each state change: opening grows from zero to one and closing
 * shrinks from one to zero over duration seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Framework
{
    //打开/关闭状态切换时的缩放动画
    public class EasyTweenPlus : MonoBehaviour
    {
        public float duration = 0.25f;

        public void ChangeSetState(bool open)
        {
            transform.DOKill();
            transform.localScale = open ? Vector3.zero : Vector3.one;
            transform.DOScale(open ? 1f : 0f, duration);
        }
    }
}

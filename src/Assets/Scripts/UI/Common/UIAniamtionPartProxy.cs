/*
 * Contract for an animated UI part: open-state query, status toggle, and getting and setting the
 * duration.
 */
using UnityEngine;

namespace UITween
{
    public interface IAniamtionPartProxy
    {
        bool IsObjectOpened();
        void ChangeStatus();
        void SetAniamtioDuration(float duration);
        float GetAnimationDuration();
    }
}

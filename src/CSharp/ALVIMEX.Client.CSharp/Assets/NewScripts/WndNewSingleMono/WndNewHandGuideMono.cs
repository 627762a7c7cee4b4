/*
 * Holds the Animator that drives a hand guide's animation.
 */
using UnityEngine;

public partial class WndNewHandGuideMono : BaseMono
{
    public Animator GuideAnimator;
}

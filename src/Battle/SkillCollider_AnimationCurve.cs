/*
 * Skill collider variant that adds an inspector-set AnimationCurve field to the base trigger
 * logic.
 */
using DG.Tweening;
using UnityEngine;

public class SkillCollider_AnimationCurve : SkillCollider
{
	public AnimationCurve AnimationCurve;
}

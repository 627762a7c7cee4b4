/*
 * Skill collider variant that adds an inspector-assigned LaserFx object to the base trigger logic.
 */
using DG.Tweening;
using UnityEngine;

public class SkillCollider_KnightSys : SkillCollider
{
	public GameObject LaserFx;
}

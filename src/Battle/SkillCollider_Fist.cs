/*
 * Skill collider variant that adds an inspector-assigned Link object to the base trigger logic.
 */
using DG.Tweening;
using UnityEngine;

public class SkillCollider_Fist : SkillCollider
{
	public GameObject Link;
}

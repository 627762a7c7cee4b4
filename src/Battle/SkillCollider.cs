/*
 * Trigger collider for a sub-skill. Unity trigger events are kept only if they match the
 * configured trigger type, hit a listed layer and pass the sub-skill's hit history; each accepted
 * hit goes out through the sub-skill's notifier. Init must run before any trigger callback,
 * because the callbacks read the notifier, the collider info and the sub-skill that it stores.
 * Each reported hit carries the closest contact point and the phase (enter, stay or exit) that
 * produced it.
 */
using DG.Tweening;
using System;
using UnityEngine;

public partial class SkillCollider : MonoBehaviour
{
	public struct ColliderInfo
	{
		public CharacterBaseCtrl AtkCtrl;

		public OnTriggerType Type;

		public int[] HitLayers;

		public SkillTargetEnum TargetSide;

		public float CheckInterval;

		public ColliderInfo(CharacterBaseCtrl ctrl, OnTriggerType type, int[] hitLayers, SkillTargetEnum targetSide, float checkInterval)
		{
			AtkCtrl = ctrl;
			Type = type;
			HitLayers = hitLayers;
			TargetSide = targetSide;
			CheckInterval = checkInterval;
		}
	}

	/// <summary>
	/// Enter starts at 1, so a default ColliderInfo has Type 0, which no callback accepts, and
	/// every contact is ignored.
	/// </summary>
	public enum OnTriggerType
	{
		Enter = 1,
		Stay,
		Exit,
		EnterAndStay,
		EnterAndExit,
		StayAndExit
	}

	protected EventNotifyBase<ushort> _notify;

	[HideInInspector]
	protected ColliderInfo _colliderInfo;

	public Vector3 HitPlayerPos;

	public GameObject Root;

	[HideInInspector]
	public bool IsDart;

	protected SubSkillBase _subSkill;

	public virtual void Init(SubSkillBase subSkill, ColliderInfo colliderInfo)
	{
		_subSkill = subSkill;
		_notify = subSkill.Notify;
		_colliderInfo = colliderInfo;
		_subSkill.LastHitPlayer = null;
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
		// EnterAndStay passes both here and in OnTriggerStay, so a lingering target can be
		// reported in both phases; CheckHistory with CheckInterval still gates each report.
		if (_colliderInfo.Type == OnTriggerType.Enter || _colliderInfo.Type == OnTriggerType.EnterAndExit || _colliderInfo.Type == OnTriggerType.EnterAndStay)
		{
			if (FightTools.ContainsLayer(other.gameObject.layer, _colliderInfo.HitLayers) && _subSkill.CheckHistory(other, _colliderInfo.CheckInterval))
			{
				OnHit(other, OnTriggerType.Enter);
			}
		}
	}

	protected virtual void OnTriggerStay(Collider other)
	{
		if (_colliderInfo.Type == OnTriggerType.Stay || _colliderInfo.Type == OnTriggerType.EnterAndStay || _colliderInfo.Type == OnTriggerType.StayAndExit)
		{
			if (FightTools.ContainsLayer(other.gameObject.layer, _colliderInfo.HitLayers) && _subSkill.CheckHistory(other, _colliderInfo.CheckInterval))
			{
				OnHit(other, OnTriggerType.Stay);
			}
		}
	}

	protected virtual void OnTriggerExit(Collider other)
	{
		if (_colliderInfo.Type == OnTriggerType.Exit || _colliderInfo.Type == OnTriggerType.EnterAndExit || _colliderInfo.Type == OnTriggerType.StayAndExit)
		{
			if (FightTools.ContainsLayer(other.gameObject.layer, _colliderInfo.HitLayers) && _subSkill.CheckHistory(other, _colliderInfo.CheckInterval))
			{
				OnHit(other, OnTriggerType.Exit);
			}
		}
	}

	protected virtual void OnHit(Collider other, OnTriggerType type)
	{
		// Closest point on the other collider to this collider's transform origin; it is broadcast
		// with event 103 as the hit position.
		Vector3 arg = other.ClosestPoint(base.transform.position);
		// The camera shakes only when the attacker is the local player's controller.
		if (_colliderInfo.AtkCtrl == PlayerCtrl.LocalPlayerInstance)
		{
			GameCamera.instance.AtkShake(_subSkill.MainSkillId, GameCamera.SkillShakeType.Hit);
		}
		_notify.broadcast(103, other, arg, type);
	}
}

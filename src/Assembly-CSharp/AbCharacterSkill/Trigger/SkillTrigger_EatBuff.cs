/*
 * On each Enter hit against a character reported on sub-skill event 103, applies one buff built
 * from three configured numbers and then deals 999 damage to the skill's own controller. The
 * constructor subscribes to the event and End unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillTrigger_EatBuff : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_EatBuff(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float[] param) : base(index, subSkillBase, condition)
	{
		this.buff = param;
		base.SubSkill.Notify.add<Collider, Vector3, SkillCollider.OnTriggerType>(103, new Callback<Collider, Vector3, SkillCollider.OnTriggerType>(this.ReceiveHit));
	}

	public override void End()
	{
		base.End();
		base.SubSkill.Notify.release<Collider, Vector3, SkillCollider.OnTriggerType>(103, new Callback<Collider, Vector3, SkillCollider.OnTriggerType>(this.ReceiveHit));
	}

	protected virtual void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
	{
		CharacterBaseCtrl component = collider.GetComponent<CharacterBaseCtrl>();
		if (component != null && type == SkillCollider.OnTriggerType.Enter)
		{
			List<SkillEffect> list = new List<SkillEffect>();
			// With fewer than three numbers, only a configuration error is logged; the hit is
			// still applied with an empty effect list.
			if (this.buff.Length < 3)
			{
				Debug.LogErrorFormat("Buff参数配置错误", new object[0]);
			}
			else
			{
				// buff[0] is the effect type id, buff[1] its duration and buff[2] its fixed value.
				// The buff always lands on the hit target and stacks at most once.
				SkillEffect item = new SkillEffect
				{
					buffProbability = 100f,
					buffTarget = SkillEffect.BuffTargetType.Beattacker,
					effectType = (SkillEffectType)((int)this.buff[0]),
					effectTime = this.buff[1],
					effectInterval = 0.01f,
					damageType = DamageType.Fixed,
					effectValue = this.buff[2],
					SuperpositionMax = 1
				};
				list.Add(item);
			}
			// Zero direct damage is dealt, so only the buff applies; MainSkillId must parse as an
			// integer, or int.Parse throws.
			component.OnDamage(0, this.SubSkill.Ctrl.OwnerID, list, int.Parse(this.SubSkill.MainSkillId), this.SubSkill.Ctrl.transform, 0f);
			// Deals 999 damage, with no effects, to the sub-skill's own controller.
			this.SubSkill.Ctrl.OnDamage(999, this.SubSkill.Ctrl.OwnerID, null, 0, null, 0f);
		}
	}

	private float[] buff;
}

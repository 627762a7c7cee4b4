/*
 * Spawns one child monster per configured id in a fan around the sub-skill's start position, each
 * facing outward at its own yaw, and gives each a temporary movement-speed addition. Start does
 * all the work and ends the trigger at once. CalcAngle supplies the first yaw and the step between
 * yaws. A 200-unit mode timer later removes the addition; its closure reads _list and _property
 * after End has already run.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillTrigger_Division : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_Division(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, int[] param, float divisionSpeed = 4f) : base(index, subSkillBase, condition)
	{
		this.childs = param;
		this._divisionSpeed = divisionSpeed;
	}

	public override void Start()
	{
		base.Start();
		// With no ids there is nothing to spawn, so the trigger ends straight away and still sends
		// its end notification.
		if (this.childs == null || this.childs.Length == 0)
		{
			this.End();
			return;
		}
		this._property = new BufferAddition();
		this._property.PlayerSpeedPer = this._divisionSpeed;
		this._list = new List<CharacterBaseCtrl>();
		Vector3 startPos = this._subSkill.SkillTarget.StartPos;
		// The base yaw is the direction from the local player to the start position, so the fan
		// opens away from the local player.
		Vector3 eulerAngles = Quaternion.LookRotation(startPos - PlayerCtrl.LocalPlayerInstance.SelfTrans.position).eulerAngles;
		Vector3 vector = Vector3.zero;
		// CalcAngle moves eulerAngles back to the first child's yaw and fills vector with the
		// per-child step.
		this.CalcAngle(ref eulerAngles, ref vector, this.childs.Length);
		for (int i = 0; i < this.childs.Length; i++)
		{
			MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(this.childs[i]);
			if (monsterData != null)
			{
				Vector3 vector2 = eulerAngles + vector * (float)i;
				// The default spawn point is one monster radius out along the child's yaw.
				Vector3 vector3 = startPos + Quaternion.AngleAxis(vector2.y, Vector3.up) * Vector3.forward * monsterData.Radius;
				RaycastHit raycastHit;
				if (Physics.Raycast(new Ray(startPos, Quaternion.AngleAxis(vector2.y, Vector3.up) * Vector3.forward), out raycastHit, monsterData.Radius, 65536))
				{
					// When the ray hits masked geometry within that radius, the point is set one
					// radius back from the hit point along the same direction.
					vector3 = raycastHit.point - Quaternion.AngleAxis(vector2.y, Vector3.up) * Vector3.forward * monsterData.Radius;
				}
				CharacterBaseCtrl characterBaseCtrl = RoomDataManager.instance.CreateMonster(monsterData, vector3, vector2, 0, true);
				if (characterBaseCtrl != null)
				{
					characterBaseCtrl.TotalAddition.AddProperty(this._property);
					this._list.Add(characterBaseCtrl);
				}
			}
		}
		// The speed addition lasts only until this timer fires, and children that have died or
		// been destroyed in the meantime are skipped.
		TimerSystem.Inst.AddModeTimer(200, delegate
		{
			for (int j = 0; j < this._list.Count; j++)
			{
				if (this._list[j] != null && !this._list[j].HasDead)
				{
					this._list[j].TotalAddition.RemoveProperty(this._property, true);
				}
			}
		}, false);
		this.End();
	}

	/// <summary>
	/// Spreads count yaws symmetrically about start, staying inside 90° on either side, and leaves
	/// diff at zero when count is 1. Odd count 5: num 2, d 30, step 30, start moves back 60, giving
	/// −60, −30, 0, 30, 60. Even count 4: d2 22.5, step 45, start moves back 67.5, giving −67.5,
	/// −22.5, 22.5, 67.5.
	/// </summary>
	private void CalcAngle(ref Vector3 start, ref Vector3 diff, int count)
	{
		if (count % 2 == 1)
		{
			int num = (count - 1) / 2;
			if (num > 0)
			{
				float d = 90f / (float)(num + 1);
				diff = Vector3.up * d;
				start -= Vector3.up * (90f - d);
				return;
			}
		}
		else
		{
			float d2 = 90f / (float)count;
			diff = Vector3.up * (2f * d2);
			start -= Vector3.up * (90f - d2);
		}
	}

	public override void End()
	{
		base.End();
		this.SubSkill.Notify.broadcast<bool>(106, true);
	}

	private int[] childs;

	private List<CharacterBaseCtrl> _list;

	private float _time;

	private BufferAddition _property;

	private float _divisionSpeed;
}

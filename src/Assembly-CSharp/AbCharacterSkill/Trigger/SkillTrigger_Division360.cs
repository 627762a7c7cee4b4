/*
 * Spawns each child monster at the sub-skill's start position with its AI paused, then slides the
 * children outward along evenly spaced yaws over the following frames, resumes their AI and ends.
 * Start fills _list, _StartVectors and _EndVectors, and Action reads them each frame, so Action
 * relies on Start having created them. The boss-HP subclass reuses Action and these fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillTrigger_Division360 : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_Division360(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, int[] param, float spawnRadius) : base(index, subSkillBase, condition)
	{
		this.childs = param;
		this._spawnRadius = spawnRadius;
	}

	public override void Start()
	{
		base.Start();
		this._time = 0f;
		// With no ids, Start returns without spawning and without ending.
		if (this.childs == null || this.childs.Length == 0)
		{
			return;
		}
		// This is the yaw spacing between children; for example, 4 children give 90°, with
		// directions at 0, 90, 180 and 270.
		float num = 360f / (float)this.childs.Length;
		this._list = new List<CharacterBaseCtrl>();
		this._StartVectors = new Vector3[this.childs.Length];
		this._EndVectors = new Vector3[this.childs.Length];
		Vector3 startPos = this._subSkill.SkillTarget.StartPos;
		for (int i = 0; i < this.childs.Length; i++)
		{
			MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(this.childs[i]);
			if (monsterData != null)
			{
				Vector3 vector = Quaternion.AngleAxis((float)i * num, Vector3.up) * Vector3.forward;
				Vector3 eulerAngle = vector * this._spawnRadius + startPos;
				RaycastHit raycastHit;
				// If masked geometry lies within the spawn radius along this direction, the end
				// point becomes one radius back from the hit point.
				if (Physics.Raycast(new Ray(startPos, vector), out raycastHit, this._spawnRadius, 65536))
				{
					eulerAngle = raycastHit.point - vector * this._spawnRadius;
				}
				// Every child spawns at the centre with the same yaw of one spacing step; only its
				// end point differs.
				CharacterBaseCtrl characterBaseCtrl = RoomDataManager.instance.CreateMonster(monsterData, startPos, num * Vector3.up, 0, true);
				this._list.Add(characterBaseCtrl);
				characterBaseCtrl.AiComponent.Pause = true;
				this._StartVectors[i] = startPos;
				this._EndVectors[i] = eulerAngle;
			}
		}
	}

	public override void Action()
	{
		base.Action();
		this._time += Time.deltaTime;
		for (int i = 0; i < this._list.Count; i++)
		{
			if (!this._list[i].HasDead)
			{
				// The lerp runs over 0.5 s, but the trigger stops at 0.4 s, so children cover
				// about 80% of the way (0.4 / 0.5 = 0.8).
				this._list[i].SelfTrans.position = Vector3.Lerp(this._StartVectors[i], this._EndVectors[i], this._time / 0.5f);
			}
		}
		// Once 0.4 s has passed, surviving children get their AI back and the trigger ends.
		if (this._time >= 0.4f)
		{
			for (int j = 0; j < this._list.Count; j++)
			{
				if (!this._list[j].HasDead)
				{
					this._list[j].AiComponent.Pause = false;
				}
			}
			this.End();
		}
	}

	public override void End()
	{
		base.End();
		this.SubSkill.Notify.broadcast<bool>(106, true);
	}

	protected int[] childs;

	protected List<CharacterBaseCtrl> _list;

	protected float _spawnRadius;

	protected float _time;

	protected Vector3[] _StartVectors;

	protected Vector3[] _EndVectors;
}

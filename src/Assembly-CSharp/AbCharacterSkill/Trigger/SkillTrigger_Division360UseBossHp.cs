/*
 * Runs the 360° division with children that split the boss bar's current HP equally, and shares
 * the parent's outward slide in Action and its fields. Start repeats the parent's setup but marks
 * the trigger Running itself instead of calling any base Start, so neither SkillTriggerBase.Start
 * nor Division360.Start runs.
 */
using UnityEngine;

public class SkillTrigger_Division360UseBossHp : SkillTrigger_Division360
{
	public SkillTrigger_Division360UseBossHp(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, int[] param, float spawnRadius) : base(index, subSkillBase, condition, param, spawnRadius)
	{
	}

	public override void Start()
	{
		// Sets the running state directly, because both base Start bodies are bypassed.
		this._triggerState = SkillTrigger.TriggerState.Running;
		this._time = 0f;
		if (this.childs == null || this.childs.Length == 0)
		{
			return;
		}
		float num = 360f / (float)this.childs.Length;
		this._list = new System.Collections.Generic.List<CharacterBaseCtrl>();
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
				if (Physics.Raycast(new Ray(startPos, vector), out raycastHit, this._spawnRadius, 65536))
				{
					eulerAngle = raycastHit.point - vector * this._spawnRadius;
				}
				int curHp = SubMission_Boss.bossBar.CurHp;
				// Each child's HP is the boss's current HP divided by the id count and rounded;
				// for example, 1000 HP over 3 ids gives 333 each. Ids that do not resolve still
				// count in the divisor, and the final argument is false here, where the parent
				// passes true.
				CharacterBaseCtrl characterBaseCtrl = RoomDataManager.instance.CreateMonster(monsterData, startPos, num * Vector3.up, Mathf.RoundToInt((float)curHp * 1f / (float)this.childs.Length), false);
				this._list.Add(characterBaseCtrl);
				characterBaseCtrl.AiComponent.Pause = true;
				this._StartVectors[i] = startPos;
				this._EndVectors[i] = eulerAngle;
			}
		}
	}

	public override void End()
	{
		base.End();
		this.SubSkill.Notify.broadcast<bool>(106, true);
	}
}

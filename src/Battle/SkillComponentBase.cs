/*
 * Base skill component for a character. It holds skill entities, ticks them every frame, looks
 * them up by id with an optional cooldown filter, and runs a shared public cooldown. TryUseSkill
 * checks cooldown and CanAttack, turns the character toward a target or aim point, then calls
 * UseSkill with a target description. Skill ids longer than six characters are treated as active
 * skills. Dic maps skill ids to queues of sub-skills and must be assigned by a subclass before
 * AddDic or RemoveDic is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SkillComponentBase : SkillComponent_Abs
{
	private float _publicCDTimer;

	private bool _hasInitPubCD;

	protected string _curUseSkillId;

	/// <summary>
	/// Empty by default, so GoToPublicCD does nothing until InitPublicCD supplies values.
	/// </summary>
	private float[] _publicCdArray = new float[0];

	public Dictionary<string, string> SkillTargetDic = new Dictionary<string, string>();

	private List<SubSkillBase> _runningList = new List<SubSkillBase>();

	public Dictionary<string, Queue<SubSkillBase>> Dic;

	private bool _continueSkill;

	public bool HasInitPubCD
	{
		get
		{
			return _hasInitPubCD;
		}
	}

	public string CurUseSkillId
	{
		get
		{
			return _curUseSkillId;
		}
	}

	public List<SubSkillBase> RunningList
	{
		get
		{
			return _runningList;
		}
	}

	public override void OnUpdate()
	{
		// The public cooldown counts down only while the character can attack.
		if (_ctrl.CanAttack && _publicCDTimer > 0f)
		{
			_publicCDTimer -= Time.deltaTime;
		}
		if (_skills != null)
		{
			int count = _skills.Count;
			for (int i = 0; i < count; i++)
			{
				_skills[i].OnUpdate();
			}
		}
	}

	public override void AddSkill(string skillId, bool needAI = false)
	{
		SkillEntityBase skillEntityBase = null;
		// Ids of six characters or fewer are ignored here. Longer ids become SkillEntity instances
		// added to both lists.
		if (skillId.Length > 6)
		{
			skillEntityBase = new SkillEntity();
			skillEntityBase.Init(_ctrl, skillId);
			_activeSkills.Add(skillEntityBase as SkillEntity);
			_skills.Add(skillEntityBase);
		}
	}

	public override void RemoveSkill(string skillId)
	{
		if (skillId.Length > 6)
		{
			SkillEntityBase skillItemBySkillId = GetSkillItemBySkillId(skillId);
			_activeSkills.Remove(skillItemBySkillId as SkillEntity);
			_skills.Remove(skillItemBySkillId);
		}
	}

	/// <summary>
	/// When ignoreEquipSkill is false, the local player keeps the skills that the weapon component
	/// reports as equipped. For other characters, every matching entry is removed.
	/// </summary>
	public virtual void RemoveAllActiveSkill(bool ignoreEquipSkill)
	{
		int i = 0;
		while (i < _skills.Count)
		{
			// The index advances only when an entry is kept, because RemoveAt shifts the next
			// element into slot i.
			if (_skills[i] == null || _skills[i] is SkillEntity)
			{
				if (!ignoreEquipSkill && _ctrl == PlayerCtrl.LocalPlayerInstance && _ctrl.WponComponent.IsEquipSkill(_skills[i].RuneskillData.SkillId))
				{
					i++;
				}
				else
				{
					_skills.RemoveAt(i);
				}
			}
			else
			{
				i++;
			}
		}
		int j = 0;
		while (j < _activeSkills.Count)
		{
			if (_activeSkills[j] == null || _activeSkills[j] != null)
			{
				if (!ignoreEquipSkill && _ctrl == PlayerCtrl.LocalPlayerInstance && _ctrl.WponComponent.IsEquipSkill(_activeSkills[j].RuneskillData.SkillId))
				{
					j++;
				}
				else
				{
					_activeSkills.RemoveAt(j);
				}
			}
			else
			{
				j++;
			}
		}
	}

	public override SkillEntityBase GetSkillItemBySkillId(string id)
	{
		SkillEntityBase result = null;
		int count = _skills.Count;
		for (int i = 0; i < count; i++)
		{
			if (_skills[i] != null && _skills[i].RuneskillData.SkillId == id)
			{
				result = _skills[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// With checkCd true, entries in cooldown are skipped, so among duplicate ids the first one out
	/// of cooldown is returned.
	/// </summary>
	public override SkillEntityBase GetSkillItemBySkillId(string id, bool checkCd)
	{
		SkillEntityBase result = null;
		int count = _skills.Count;
		for (int i = 0; i < count; i++)
		{
			if (_skills[i] != null && _skills[i].RuneskillData.SkillId == id && (!checkCd || !_skills[i].IsInCD()))
			{
				result = _skills[i];
				break;
			}
		}
		return result;
	}

	public void StopActiveSkill()
	{
		// The index steps back after each stop, so this loop ends only if FastStop takes the entry
		// out of _runningList or makes it passive.
		for (int i = 0; i < _runningList.Count; i++)
		{
			SubSkillBase subSkillBase = _runningList[i];
			if (!subSkillBase.IsPassiveSkill)
			{
				subSkillBase.FastStop();
				i--;
			}
		}
		for (int j = 0; j < _activeSkills.Count; j++)
		{
			SkillEntity skillEntity = _activeSkills[j];
			if (skillEntity != null && skillEntity.SkillMain != null)
			{
				skillEntity.SkillMain.FastStopSkill();
			}
		}
	}

	protected override void UseSkill(string skillId, SkillTarget skillTarget, int skillStep)
	{
		// Returns silently when the id is unknown or in cooldown. Otherwise it starts the skill's
		// cooldown and the public cooldown without running the skill.
		SkillEntityBase skillItemBySkillId = GetSkillItemBySkillId(skillId, true);
		if (skillItemBySkillId == null)
		{
			return;
		}
		skillItemBySkillId.GoToCD(false);
		GoToPublicCD();
	}

	public void InitPublicCD(float[] cdArr)
	{
		_hasInitPubCD = true;
		_publicCdArray = cdArr;
		GoToPublicCD();
	}

	public bool IsPublicCDReady()
	{
		return _publicCDTimer <= 0f;
	}

	public override void GoToPublicCD()
	{
		if (_publicCdArray.Length == 0)
		{
			return;
		}
		// Two or more values give a random duration between the first two; for example, {1, 3}
		// yields a timer from 1 to 3. A single value is used as is.
		if (_publicCdArray.Length >= 2)
		{
			float num = UnityEngine.Random.Range(_publicCdArray[0], _publicCdArray[1]);
			_publicCDTimer = num;
		}
		else
		{
			_publicCDTimer = _publicCdArray[0];
		}
	}

	public override bool InSkillCD(string skillId)
	{
		// An unknown id also counts as in cooldown.
		return GetSkillItemBySkillId(skillId, true) == null;
	}

	public void AddDic(string skillId, SubSkillBase skill)
	{
		if (Dic.ContainsKey(skillId))
		{
			Dic[skillId].Enqueue(skill);
			return;
		}
		Queue<SubSkillBase> queue = new Queue<SubSkillBase>();
		queue.Enqueue(skill);
		Dic.Add(skillId, queue);
	}

	public void RemoveDic(string skillId)
	{
		if (Dic.ContainsKey(skillId))
		{
			// Removes the oldest entry for the id. The queue stays in Dic even when it is empty.
			Dic[skillId].Dequeue();
		}
	}

	public void Dead()
	{
		for (int i = 0; i < _runningList.Count; i++)
		{
			// Only sub-skills with nonzero useLimits are shut down. As in StopActiveSkill, the
			// step back requires SkillShutdown to take the entry out of _runningList.
			if (_runningList[i].useLimits != 0)
			{
				_runningList[i].SkillShutdown();
				i--;
			}
		}
	}

	public void TryUseSkill(string skillId, CharacterBaseCtrl target, Vector3 AimPos)
	{
		SkillEntity skillEntity = GetSkillItemBySkillId(skillId, true) as SkillEntity;
		if (skillEntity == null)
		{
			return;
		}
		if (!_ctrl.CanAttack || _continueSkill)
		{
			return;
		}
		_ctrl.BreakIfInvisible();
		// Exceptions from rotating or using the skill are logged instead of reaching the caller.
		try
		{
			RotateBody(AimPos, target, skillEntity);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public void ReadyFire()
	{
		SkillTarget skillTarget = new SkillTarget();
		skillTarget.StartPos = Vector3.zero;
		// Faces along the character's current yaw with a zero relative start and target id "0" as
		// an enemy; event 125 carries this target.
		skillTarget.StartEuler = Vector3.up * _ctrl.SelfTrans.eulerAngles.y;
		skillTarget.RelativeEuler = true;
		skillTarget.TargetId = "0";
		skillTarget.TargetType = SkillTargetEnum.Enemy;
		_ctrl.Notify.broadcast(125, skillTarget);
	}

	private void RotateBody(Vector3 pos, CharacterBaseCtrl target, SkillEntity RuneSkill)
	{
		// When the target is the controller itself, the rotation stays identity and StartEuler is
		// zero.
		Quaternion quaternion = Quaternion.identity;
		if (target == null)
		{
			Vector3 vector = pos - _ctrl.transform.position;
			// Flattening y keeps the facing horizontal, so only yaw goes into StartEuler.
			vector.y = 0f;
			quaternion = Quaternion.LookRotation(vector.normalized);
		}
		else if (_ctrl != target)
		{
			Vector3 vector2 = target.transform.position - _ctrl.transform.position;
			vector2.y = 0f;
			quaternion = Quaternion.LookRotation(vector2.normalized);
		}
		if (_ctrl.Animator != null)
		{
			_ctrl.modelEntity.PlaySkill(0);
		}
		SkillTarget skillTarget = new SkillTarget();
		skillTarget.StartPos = Vector3.zero;
		skillTarget.StartEuler = Vector3.up * quaternion.eulerAngles.y;
		skillTarget.RelativeEuler = true;
		skillTarget.TargetId = (target != null) ? target.OwnerID : "0";
		skillTarget.TargerPos = (target != null) ? target.transform.position : pos;
		skillTarget.TargetType = (SkillTargetEnum)RuneSkill.RuneskillData.RuneFxData.SkillTarget;
		// Passes the entity's SkillStep plus one as the step.
		UseSkill(RuneSkill.RuneskillData.SkillId, skillTarget, RuneSkill.SkillStep + 1);
	}
}

/*
 * Defines two passive skill configs. Each InitConfig builds one rune skill record in the shared
 * _dt field and registers it under its id in ParseSkillTxt's rune-skill, config and passive
 * tables. GetFirstSkillBase then reads that _dt to assemble a single sub-skill for a character, so
 * InitConfig must run first. The sub-skill's ordered triggers play sound and effects after a delay
 * and run a division trigger on a broadcast. 300007 is bound to ConditionType.BeKillByPlayer and
 * reads its division parameters from the owner's monster table row. 300008 is bound to
 * ConditionType.Reborn, adds a KillSelf trigger and passes fixed division parameters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
	/// <summary>
	/// Passive bound to ConditionType.BeKillByPlayer; its division trigger takes parameters from
	/// the owning monster's table entry rather than from constants.
	/// </summary>
	public class Passive_300007 : SkillConfigBase_Abs
	{
		public Passive_300007()
		{

		}

		public override void InitConfig()
		{
			// This id string is the key in every ParseSkillTxt table below and the prefix of the
			// sub-skill id built later.
			_id = "300007";
			BuffRuneData buffData = new BuffRuneData();
			PointerDt pointDt = new PointerDt(PointerType.TargetArea, 400, 0.5f);
			RuneFxData fxData = new RuneFxData("", "109021", "", 0f, 0, "", "0|2|0", 0, 1f);
			_dt = new RuneSkillData(
                _id,
                buffData, 
                FunctionType.Damage,
				DamageType.AttackPercent,
                1f,
                999f,
                pointDt, fxData);
			// HitCount is overwritten on the RuneFxData held by _dt after construction, replacing
			// whatever the constructor set, before the record is added to the table.
			_dt.RuneFxData.HitCount = 999;
			// Registration uses Add rather than an indexer, so each id is expected to be
			// registered only once.
			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			ParseSkillTxt.Instance.AddConfig(_id, this);
			// Ties the id to ConditionType.BeKillByPlayer with a plain SkillTriggerConditionBase
			// and the flag true.
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, new PassiveSkillConfig.PassiveConfigItem(ConditionType.BeKillByPlayer, new SkillTriggerConditionBase(),_id,true));
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			List<SubSkillBase> list = new List<SubSkillBase>();
			SubSkillBase subBase = new SubSkillBase();
			// The sub-skill id is the skill id plus "_1", giving "300007_1". Init runs here before
			// the limit and target setters.
			subBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");
			subBase.SetUseLimits(SubSkillBase.UseLimits.None);
			// Both positions are zero vectors, so only the target kind, cast from the RuneFxData
			// value, varies.
			SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
			subBase.SetSkillTarget(target);

			// triggerRank++ is a post-increment, so the three triggers get ranks 1, 2 and 3 in
			// list order.
			int triggerRank = 1;
			// Sound and effect wait on a Time condition using FxDelay. The division trigger
			// instead waits on a Broadcast condition tied to subBase.Notify.
			List<SkillTriggerBase> triggers = new List<SkillTriggerBase>()
			{
				new SkillTrigger_PlaySound(triggerRank++, subBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound),
				new SkillTrigger_PlayFx(triggerRank++, subBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Cast, _dt.RuneFxData.Position, false, 0, _dt.FxScale),
				new SkillTrigger_Division360(triggerRank++, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify), GetDivisionParam(ctrl.ppData.MonsterId),8)
			};
			subBase.SetTriggers(triggers.ToArray());
			subBase.SkillPerf = new SkillPerfBase(subBase);
			list.Add(subBase);
			return list;
		}

		/// <summary>
		/// Looks up the monster table row for parentId and parses its Extend field into ints. When
		/// no row exists it returns null, and that null is passed straight into the division
		/// trigger.
		/// </summary>
		public int[] GetDivisionParam(int parentId)
		{
			MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
			if (data != null)
				return ValueParseTool.ToInts(data.Extend);
			return null;
		}
	}

	//######### 技能被动技能 系统一2技能 恶魔转生 让Boss死后再分裂出小怪  ########
	public class Passive_300008 : SkillConfigBase_Abs
	{
		public Passive_300008()
		{

		}

		public override void InitConfig()
		{
			_id = "300008";
			BuffRuneData buffData = new BuffRuneData();
			PointerDt pointDt = new PointerDt(PointerType.TargetArea, 400, 0.5f);
			// Unlike 300007, the second effect string is empty and the fifth argument is 5.
			// HitCount is left as the constructor sets it.
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 5, "", "0|2|0", 0, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData,
				FunctionType.Damage,
				DamageType.AttackPercent,
				1f,
				999f,
				pointDt, fxData);
			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			ParseSkillTxt.Instance.AddConfig(_id, this);
			// Bound to ConditionType.Reborn instead of BeKillByPlayer.
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, new SkillTriggerConditionBase(),_id, true));
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			List<SubSkillBase> list = new List<SubSkillBase>();
			SubSkillBase subBase = new SubSkillBase();
			subBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");
			subBase.SetUseLimits(SubSkillBase.UseLimits.None);
			SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
			subBase.SetSkillTarget(target);

			// Ranks run from 1 to 4. KillSelf shares the FxDelay timer with sound and effect. The
			// division trigger gets a fixed int array and 4 instead of a table lookup.
			int triggerRank = 1;
			List<SkillTriggerBase> triggers = new List<SkillTriggerBase>()
			{
				new SkillTrigger_PlaySound(triggerRank++, subBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound),
				new SkillTrigger_KillSelf(triggerRank++, subBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay)),
				new SkillTrigger_PlayFx(triggerRank++, subBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Cast, _dt.RuneFxData.Position, false, 0, _dt.FxScale),
				new SkillTrigger_Division360UseBossHp(triggerRank++, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify), new int[3]{61,61,61},4)
			};
			subBase.SetTriggers(triggers.ToArray());
			subBase.SkillPerf = new SkillPerfBase(subBase);
			list.Add(subBase);
			return list;
		}

	}
}

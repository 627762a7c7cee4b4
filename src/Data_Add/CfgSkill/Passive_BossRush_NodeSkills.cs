/*
 * Registers a set of boss-rush node passives. Most follow one template: InitConfig builds a
 * Function skill with zero values whose function buff adds an active skill, named by ObjStr, to
 * the Atker target. It then records the skill in RuneSkillDic, binds it to ConditionType.Reborn
 * with a parameterless condition and registers the config. GetFirstSkillBase delegates to
 * SkillConfigTools.NormalPassiveProperty. Passive_100058 also adds passive 100059 through an
 * AddPassiveSkill effect. Passive_100059, bound to ConditionType.KillPlayerBy100058, builds its
 * own sub-skill that uses active skill 20000062, the same skill 100058 grants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
	/// <summary>
	/// Template instance whose function buff adds active skill 20000057 to the Atker target.
	/// </summary>
	public class Passive_100053: SkillConfigBase_Abs
	{
		public Passive_100053()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100053";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			// In the single-effect template classes, ObjStr is the only buff field that changes
			// from class to class. The remaining fields, including probability 100 and
			// SuperpositionMax 1, are identical across them.
			buffData.SetFunctionBuff(new SkillEffect(){
                buffTarget = SkillEffect.BuffTargetType.Atker, 
                effectType = SkillEffectType.AddActiveSkill, 
                effectTime = -1,
                effectInterval = -1,
                effectValue = 1,
                buffProbability = 100,
                SuperpositionMax = 1,
                FxName = string.Empty,
                ObjStr = "20000057"
            });

			// The effect data is empty apart from the position string and the eighth argument 1;
			// Passive_100059 passes 0 in that slot.
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			// FunctionType.Function with Fixed damage type and both numeric values 0, so what this
			// record carries is its function buff.
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			// Unlike Passive_300007, the condition object is a SkillTriggerCondition_NoParam and
			// no trailing flag is passed to PassiveConfigItem.
			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			// The id ends up in three tables: RuneSkillDic, the passive table and the config
			// registry.
			ParseSkillTxt.Instance.AddConfig(_id, this);}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			// Sub-skill construction is delegated to the shared helper, using this config's _dt
			// and the given character.
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

		
	}

	/// <summary>
	/// Same template; the function buff adds active skill 20000058.
	/// </summary>
	public class Passive_100054: SkillConfigBase_Abs
	{
		public Passive_100054()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100054";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			buffData.SetFunctionBuff(new SkillEffect(){
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddActiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 1,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "20000058"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);


			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			ParseSkillTxt.Instance.AddConfig(_id, this);

		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

	}

	/// <summary>
	/// Same template; the function buff adds active skill 20000059.
	/// </summary>
	public class Passive_100055: SkillConfigBase_Abs
	{
		public Passive_100055()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100055";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			buffData.SetFunctionBuff(new SkillEffect(){
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddActiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 1,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "20000059"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);


			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);
			
			ParseSkillTxt.Instance.AddConfig(_id, this);
			
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

		
	}

	/// <summary>
	/// Same template; the function buff adds active skill 20000060.
	/// </summary>
	public class Passive_100056: SkillConfigBase_Abs
	{
		public Passive_100056()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100056";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			buffData.SetFunctionBuff(new SkillEffect(){
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddActiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 1,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "20000060"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			ParseSkillTxt.Instance.AddConfig(_id, this);
			
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

	}

	/// <summary>
	/// Same template; the function buff adds active skill 20000061.
	/// </summary>
	public class Passive_100057: SkillConfigBase_Abs
	{
		public Passive_100057()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100057";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			buffData.SetFunctionBuff(new SkillEffect(){
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddActiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 1,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "20000061"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			ParseSkillTxt.Instance.AddConfig(_id, this);
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

		
	}

	/// <summary>
	/// Same template with two effects: it adds active skill 20000062 and also adds passive 100059.
	/// </summary>
	public class Passive_100058: SkillConfigBase_Abs
	{
		public Passive_100058()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100058";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			// Both effects are passed in one SetFunctionBuff call. The second uses AddPassiveSkill
			// with effectValue 0 and an ObjStr equal to the id Passive_100059 registers under.
			buffData.SetFunctionBuff(new SkillEffect()
				{
					buffTarget = SkillEffect.BuffTargetType.Atker, 
					effectType = SkillEffectType.AddActiveSkill, 
					effectTime = -1,
					effectInterval = -1, 
					effectValue = 1,
					buffProbability = 100,
					SuperpositionMax = 1,
					FxName = string.Empty,
					ObjStr = "20000062"
				}
			, new SkillEffect()
				{
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddPassiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 0,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "100059"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);
			
			ParseSkillTxt.Instance.AddConfig(_id, this);
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

		
	}

	/// <summary>
	/// Target of Passive_100058's AddPassiveSkill effect. It has no function buff and is bound to
	/// ConditionType.KillPlayerBy100058 instead of Reborn.
	/// </summary>
	public class Passive_100059: SkillConfigBase_Abs
	{
		public Passive_100059()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100059";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);

			// The eighth effect argument is 0 here, where the granting template classes pass 1.
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 0, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.KillPlayerBy100058, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);
			
			ParseSkillTxt.Instance.AddConfig(_id, this);
		}

		/// <summary>
		/// Builds its own single sub-skill instead of calling NormalPassiveProperty, which lets it
		/// attach a UseSkill trigger.
		/// </summary>
		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			List<SubSkillBase> list = new List<SubSkillBase>();
			SubSkillBase subBase = new SubSkillBase();
			// Use limits and target are set before Init here, the reverse of Passive_300007's
			// order. The target again has zero positions and only the cast target kind.
			subBase.SetUseLimits(SubSkillBase.UseLimits.None);
			SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
			subBase.SetSkillTarget(target);
			// The sub-skill id appends "1" with no underscore, giving "1000591".
			subBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
			List<SkillTriggerBase> list1 = new List<SkillTriggerBase>();
			// rank starts at 0 and is post-incremented, so the single trigger gets rank 0.
			var rank = 0;

			// After FxDelay this trigger uses active skill 20000062, the skill Passive_100058
			// grants, so the two configs work as a pair.
			list1.Add(new SkillTrigger_UseSkill(rank++, subBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),"20000062"));

			subBase.SetTriggers(list1.ToArray());
			subBase.SkillPerf = new SkillPerfBase(subBase);
			list.Add(subBase);
			return list;
		}

		
	}

	/// <summary>
	/// Same template; the function buff adds active skill 20000064.
	/// </summary>
	public class Passive_100060: SkillConfigBase_Abs
	{
		public Passive_100060()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100060";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			buffData.SetFunctionBuff(new SkillEffect(){
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddActiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 1,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "20000064"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			ParseSkillTxt.Instance.AddConfig(_id, this);
			
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

		

	}

	/// <summary>
	/// Same template; the function buff adds active skill 20000065.
	/// </summary>
	public class Passive_100061: SkillConfigBase_Abs
	{
		public Passive_100061()
		{
	        
		}

		public override void InitConfig()
		{
			_id = "100061";
			BuffRuneData buffData = new BuffRuneData(); 
			PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
			buffData.SetFunctionBuff(new SkillEffect(){
				buffTarget = SkillEffect.BuffTargetType.Atker, 
				effectType = SkillEffectType.AddActiveSkill, 
				effectTime = -1,
				effectInterval = -1, 
				effectValue = 1,
				buffProbability = 100,
				SuperpositionMax = 1,
				FxName = string.Empty,
				ObjStr = "20000065"
			});
			RuneFxData fxData = new RuneFxData("", "", "", 0f, 0, "","0|0|0", 1, 1f);
			_dt = new RuneSkillData(
				_id,
				buffData, 
				FunctionType.Function,	
				DamageType.Fixed,	
				0,
				0, 
				pointDt, fxData);

			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			ParseSkillTxt.Instance.AddConfig(_id, this);
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}

		
	}
}

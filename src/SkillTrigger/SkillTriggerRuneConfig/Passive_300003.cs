/*
 * Builds a passive rune that is registered under the BeKillByPlayer condition. GetFirstSkillBase
 * returns one root sub-skill that holds the caster in place and ties its end to the "EndAni"
 * animation; its SkillPerf_NextSkill is then given two follow-up sub-skills. The first follow-up
 * plays a sound and the "Zombie_byebye" effect, then hits enemies found by its collider. The
 * second follow-up plays a buff-collider effect and hits teammates, applying a speed-up effect.
 * InitConfig must run before GetFirstSkillBase, since every sub-skill reads _dt.
 */
using System.Collections.Generic;
using UnityEngine;
public class Passive_300003 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "300003";
    public Passive_300003()
    {

    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillBase.SetUseLimits(SubSkillBase.UseLimits.None);
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        SkillBase.SetSkillTarget(skillTarget);

        int index = 1;
        // Both root triggers are armed at time 0. The second one is tied to the "EndAni"
        // animation.
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
            new SkillTrigger_EndTriggerForAni( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),"EndAni",true), 
        });
        // SkillPerf_NextSkill is used here because the two follow-up sub-skills are attached to it
        // with SetNextSkill further down.
        SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
        #region  下一个技能
        #region  玩家身上的特效 子弹
        SubSkillBase nextSkillBase = new SubSkillBase();
        nextSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_2");
        nextSkillBase.SetUseLimits(SubSkillBase.UseLimits.None);
        nextSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false));

        int index_ = 1;
        // CheckCollider and Hit both wait on this sub-skill's Notify broadcast rather than on a
        // time. The collider looks at layers 12, 19 and 20 and filters for Enemy. Hit deals
        // AttackPercent at 1f, up to 999 hits, with an empty effect list.
        nextSkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index_ ++,nextSkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
			new  SkillTrigger_PlaySound( index_ ++,nextSkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D), 
            new SkillTrigger_PlayFx( index_ ++,nextSkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),"Zombie_byebye","0|0|0",false,0.4f,_dt.FxScale,0f,false), 
            new SkillTrigger_CheckCollider( index_ ++,nextSkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(nextSkillBase.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[3]{12,19,20}, SkillTargetEnum.Enemy,999f,0f,false),
            new SkillTrigger.SkillTrigger_Hit( index_ ++,nextSkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast( nextSkillBase.Notify),DamageType.AttackPercent,1f,999,_dt.RuneFxData.Hit,new SkillEffect[]{ },"",BodyBips.BodyEffectRoot)
        });
        nextSkillBase.SkillPerf = new SkillPerfBase(nextSkillBase);
        #endregion
        #region  玩家群体增加移速
        // This buff is handed to the teammate Hit below. It is a SpeedUp of 0.5 on the one being
        // hit (Beattacker), with probability 100, stacking at most once.
        SkillEffect skillEffect = new SkillEffect()
        {
            buffTarget = SkillEffect.BuffTargetType.Beattacker,
            effectType = SkillEffectType.SpeedUp,
            effectTime = -1,
            effectInterval = -1,
            effectDis = 0,
            damageType = DamageType.Fixed,
            effectValue = 0.5f,
            buffProbability = 100,
            BipType = BodyBips.Foot,
            FxName = string.Empty,
            SuperpositionMax = 1
        };

        SubSkillBase getSkillBase = new SubSkillBase();
        getSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_3");
        getSkillBase.SetUseLimits(SubSkillBase.UseLimits.None);
        // Unlike the other two sub-skills, this one's target is fixed to Teammate instead of the
        // rune's configured target. The collider below also filters for Teammate.
        getSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Teammate, false));
        // The counter is reset so this sub-skill's triggers are numbered 1 to 3 again, as in the
        // sub-skill above.
        index_ = 1;
        getSkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new  SkillTrigger_PlayFx( index_ ++,getSkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),"Zombie_byebye_Buff_Collider","0|0|0",false,0.6f,_dt.FxScale,0f,false), 
            new SkillTrigger_CheckCollider( index_ ++,getSkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(getSkillBase.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[3]{12,19,20}, SkillTargetEnum.Teammate,999f,0f,false),
            new SkillTrigger.SkillTrigger_Hit( index_ ++,getSkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(getSkillBase.Notify),DamageType.AttackPercent,1f,999,_dt.RuneFxData.Hit,new SkillEffect[]{skillEffect},"",BodyBips.BodyEffectRoot)
        });
        getSkillBase.SkillPerf = new SkillPerfBase(getSkillBase);
        #endregion

        // The array order sets the order in which the follow-ups are handed to the root: the
        // enemy-hitting sub-skill first, the teammate buff second.
        SkillBase.SkillPerf.SetNextSkill(new SubSkillBase[] { nextSkillBase, getSkillBase });
        #endregion
        firstList.Add(SkillBase);
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Passive_300003.ID;
        var buff = new BuffRuneData();
        var pointer = new PointerDt(PointerType.TargetArea, 400, 0.5f);
        var fx = new RuneFxData("", "Zombie_byebye", "", 0, 0f, "","0|2|0", 0, 1.6f);
        _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.AttackPercent, 1, 0, pointer, fx);
        // HitCount is raised to 999 after RuneFxData is built. This matches the 999 hits passed
        // directly to both Hit triggers above.
        _dt.RuneFxData.HitCount = 999;
        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
        // The id is registered as a passive under BeKillByPlayer, the same way as Passive_300002.
        SkillTrigger.ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, new PassiveSkillConfig.PassiveConfigItem(SkillTrigger.ConditionType.BeKillByPlayer, new SkillTrigger.SkillTriggerConditionBase(), _id, true));
    }
}

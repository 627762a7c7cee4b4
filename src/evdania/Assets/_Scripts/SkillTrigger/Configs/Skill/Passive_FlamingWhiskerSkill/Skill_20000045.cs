/*
 * Builds a roar skill as a list of sub-skills. The first is a main sub-skill that holds the
 * attacker, plays the configured animation and an effect, then switches to idle and moves the
 * attacker when the "AniEnd" animation event fires. After it come fifty bullet sub-skills, each
 * started at a later time. InitConfig fills _dt and registers this config with ParseSkillTxt.
 * GetFirstSkillBase reads _dt.SkillId and _dt.RuneFxData, so InitConfig has to run before any
 * skill is built.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000045 : SkillConfigBase_Abs
{
    public const string ID = "20000045";
    public Skill_20000045() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        // These flight settings are the same for every bullet: no rotation update, scale 1, and a
        // FlyParam built from speed 15 and distance 60.
        bool _rotateUpdate = false;
        float _tarScale = 1;
        float _tarSpeed = 15;
        float _tarDistance = 60;
        // Bullet indices start at 2 because the main sub-skill takes the suffix "0". The fifty
        // bullets get the skill id followed by 2 through 51.
        int index = 2;
        List<SubSkillBase> _list_SubSkillBase = new List<SubSkillBase>();
        var mainSSB = new SubSkillBase();
        mainSSB.Init(ctrl, _dt.SkillId, _dt.SkillId + "0");
        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        mainSSB.SetSkillTarget(skillTarget);
        // Trigger numbers follow array order, so the five triggers below are numbered 1 to 5. The
        // hold, the main animation and the effect start at time 0. The idle animation and the move
        // both wait for the same "AniEnd" event.
        var triggerIndex = 1;
        mainSSB.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), false, true),
            new SkillTrigger_PlayAnimation(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_PlayAnimation(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "AniEnd"), "idle"),
            new SkillTrigger_MoveAndRotate(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "AniEnd"), 0, _dt.Distance, 0),
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), "ScreamingToFuck", 0.9f, Vector3.zero, false),
        });
        mainSSB.SkillPerf = new SkillPerf_NextSkill(mainSSB);
        _list_SubSkillBase.Add(mainSSB);
        // Fifty bullets start at 1.5 and each one starts 0.12 later than the one before: 1.5,
        // 1.62, 1.74 and so on, up to about 1.5 + 49 × 0.12 = 7.38. The float additions pile up
        // small rounding errors, so the late start times are only close to these figures.
        int max = 50;
        float time = 1.5f;
        for (int i = 0; i < max; i++)
        {
            // index++ passes the current value and then increments it, so each bullet gets its own
            // sub-skill id.
            SubSkillBase ssb = GetAnBulletSSBTime(ctrl, index++, time, "MageMan_attack3", _rotateUpdate, _tarScale, _tarSpeed, _tarDistance);
            time += 0.12f;
            _list_SubSkillBase.Add(ssb);
        }
        return _list_SubSkillBase;
    }
    /// <summary>
    /// Sets _id and gives the attacker a debuff-immunity buff. It builds pointer data and effect
    /// data that name "roar", wraps them in _dt, and registers both _dt and this config under the
    /// id.
    /// </summary>
    public override void InitConfig()
    {
        this._id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        buffRuneData.SetFunctionBuff(new SkillEffect[]{ new SkillEffect
            {
                // The buff id is the skill id, an underscore and 23, which gives "20000045_23".
                skillId = _id + "_" + (int)23,
                buffTarget = SkillEffect.BuffTargetType.Atker, 
                effectType = SkillEffectType.ImmuneDeBuff,
                effectInterval = -1, effectTime = -1, buffProbability = 100, FxName = string.Empty, SuperpositionMax = 1,
            }});
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10, 100);
        RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "roar", "0|0|0");
        this._dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 2, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
    /// <summary>
    /// Builds a sub-skill that targets enemies. At deleyTime it plays effectName at the attack
    /// position, raised one unit on Y, and at the same time starts a trigger that ends the
    /// sub-skill after 0.1.
    /// </summary>
    SubSkillBase GetAnEffectSSBTime(CharacterBaseCtrl ctrl, int index, float deleyTime, string effectName)
    {
        var subSB = new SubSkillBase();
        subSB.Init(ctrl, _dt.SkillId, _dt.SkillId + index);
        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false);
        subSB.SetSkillTarget(skillTarget);
        var triggerIndex = 1;
        subSB.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++, subSB, new SkillTriggerCondition_Time(deleyTime), 
                effectName, 0.9f, new Vector3(0, 1, 0), false, true,Vector3.one,true),
            new SkillTrigger_EndTriggerForTime(triggerIndex++, subSB, new SkillTriggerCondition_Time(deleyTime), 0.1f, true),
        });
        subSB.SkillPerf = new SkillPerf_NextSkill(subSB);
        return subSB;
    }
    /// <summary>
    /// Builds one bullet sub-skill for enemies. At startTime three triggers start together: the
    /// effect (at _tarScale), an end timer of 0.1 and a straight flight from the bullet point. The
    /// collider check and the hit do not run on a timer; both wait for broadcasts on subSB.Notify.
    /// </summary>
    SubSkillBase GetAnBulletSSBTime(CharacterBaseCtrl ctrl, int index, float startTime, string effectName, bool _rotateUpdate, float _tarScale, float _tarSpeed, float _tarDistance)
    {
        var subSB = new SubSkillBase();
        subSB.Init(ctrl, _dt.SkillId, _dt.SkillId + index);
        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false);
        subSB.SetSkillTarget(skillTarget);
        var triggerIndex = 1;
        SkillTriggerBase[] Skill_AttackMethod = {
                new SkillTrigger_PlayFx(triggerIndex++, subSB, new SkillTriggerCondition_Time(startTime), effectName, "0|0|0", false, 2, _tarScale),
                new SkillTrigger_EndTriggerForTime(triggerIndex++, subSB, new SkillTriggerCondition_Time(startTime), 0.1f),
                new SkillTrigger_FlyFromBulletPoint(triggerIndex++, subSB, new SkillTriggerCondition_Time(startTime),FlyType.Line, 
                    new FlyAction.FlyParam(_tarSpeed, _tarDistance), 0),
                new SkillTrigger_CheckCollider(triggerIndex++, subSB, new SkillTriggerCondition_Broadcast(subSB.Notify), 
                        SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)LayerMaskType.Role, (int)LayerMaskType.SelfRole,
                    (int)LayerMaskType.SelfTrigger },SkillTargetEnum.Enemy, 999, 0, false),
                new SkillTrigger_Hit(triggerIndex++, subSB, new SkillTriggerCondition_Broadcast(subSB.Notify),
                            DamageType.AttackPercent, 1f, 999, _dt.RuneFxData.Hit, new SkillEffect[0]),
        };
        subSB.SetTriggers(Skill_AttackMethod);
        // Bullets get SkillPerf_NextSkillKillReady, while the main sub-skill above uses
        // SkillPerf_NextSkill.
        subSB.SkillPerf = new SkillPerf_NextSkillKillReady(subSB);
        return subSB;
    }
}

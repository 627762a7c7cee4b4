/*
 * Defines skill 20000068. InitConfig builds its RuneSkillData, with an ImmuneDeBuff effect aimed
 * at the attacker, and registers both the data and this config under the id. GetFirstSkillBase
 * then reads that data to build two sub-skills. Their trigger chains are the same and they differ
 * only in the sign of their target vector. Each chain locks movement, plays the attack animation
 * and effect, and releases movement after the EndAttack event. On the sub-skill's Notify broadcast
 * it flies in a line, checks colliders and applies hits. InitConfig must run before
 * GetFirstSkillBase, because _dt is set only there.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000068 : SkillConfigBase_Abs
{
    public const string ID = "20000068";

    public Skill_20000068()
    {
    }

    //需要在子类重写
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        // Two passes build two sub-skills. The loop index sets both the sub-skill id suffix and
        // the sign of the target vector.
        int loopCount = 2;
        for (int count = 0; count < loopCount; count++)
        {
            SubSkillBase skill = new SubSkillBase();
            // The index is appended to the skill id as text, so pass 0 gets suffix 0 and pass 1
            // gets suffix 1.
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + count);

            // Pass 0 uses Vector3.up * 30 and pass 1 uses Vector3.up * -30, so the two sub-skills
            // have opposite signs on the up axis and share every other setting.
            var skillTarget = new SkillTarget(Vector3.up * (count == 0 ? 30 : -30), Vector3.zero, "0",
                (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(skillTarget);

            // triggerIndex is declared inside the loop, so numbering restarts for each sub-skill
            // and both chains run from 1 to 9.
            int triggerIndex = 1;
            // Time-conditioned triggers start with the sub-skill. PlayFx waits for the StartAttack
            // animation event and the second AttackMoveHolding waits for EndAttack. Fly,
            // CheckCollider and Hit wait on the sub-skill's Notify broadcast. The collider check
            // uses the literal SkillTargetEnum.Enemy, not the cast RuneFxData value used for the
            // SkillTarget above. The hit uses fixed AttackPercent, 1 and 999 with an empty effect
            // array, not values from _dt.
            skill.SetTriggers(new SkillTriggerBase[]
            {
                new SkillTrigger_AttackMoveHolding(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                    true, true, true),
                new SkillTrigger_PlayFx(triggerIndex++, skill,
                    new SkillTriggerCondition_AnimaFinish(skill.Ctrl, DataScript.StartAttack), "KingMan_attack3",
                    "0|0|2", false, 0, _dt.FxScale, 0, true),
                new SkillTrigger_PlayAnimation(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                    _dt.RuneFxData.Animation),
                new SkillTrigger_EndTriggerForAni(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                    DataScript.EndAttack),
                new SkillTrigger_AimTarget(triggerIndex++, skill, new SkillTriggerCondition_Time(), true, false, 0, false),
                new SkillTrigger_AttackMoveHolding(triggerIndex++, skill,
                    new SkillTriggerCondition_AnimaFinish(skill.Ctrl, DataScript.EndAttack),
                    false, false, true),
                new SkillTrigger_Fly(triggerIndex++, skill, new SkillTriggerCondition_Broadcast(skill.Notify),
                    FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance)),
                new SkillTrigger_CheckCollider(triggerIndex++, skill,
                    new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                    new int[]
                    {
                        (int) SkillFactionDefine.FactionType.Player_0, (int) SkillFactionDefine.FactionType.Monster_1G,
                        (int) SkillFactionDefine.FactionType.Monster_1P
                    }
                    , SkillTargetEnum.Enemy, 999, 0.75f),
                new SkillTrigger.SkillTrigger_Hit(triggerIndex++, skill,
                    new SkillTriggerCondition_Broadcast(skill.Notify), DamageType.AttackPercent, 1, 999,
                    _dt.RuneFxData.Hit, new SkillEffect[] { }, "", BodyBips.BodyEffectRoot),
            });

            // Each sub-skill gets its own SkillPerf_NextSkill, built around that sub-skill.
            skill.SkillPerf = new SkillPerf_NextSkill(skill);
            skillList.Add(skill);
        }


        return skillList;
    }

    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData buffRuneDt = new BuffRuneData();
        buffRuneDt.SetFunctionBuff(new SkillEffect[]
        {
            new SkillEffect()
            {
                // The effect id is the skill id, an underscore and 23, e.g. 20000068_23.
                skillId = _id + "_" + 23,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.ImmuneDeBuff,
                effectInterval = -1,
                effectTime = -1,
                buffProbability = 100,
                FxName = string.Empty,
                SuperpositionMax = 1,
            },
        });

        //规则及显示
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10, 60);
        RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "attack_2", "0|0|0", 0, 0.7f);
        // The buff data built above is handed to RuneSkillData here. The Hit triggers in
        // GetFirstSkillBase pass an empty effect array, so the ImmuneDeBuff effect is carried by
        // this data, not by the hits.
        _dt = new RuneSkillData(_id, buffRuneDt, FunctionType.Function, DamageType.AttackPercent,
            1, 8, pointerDt, runeFxData);
        _dt.IgnoreInitCd = true;
        // Registration comes last, so the dictionary entry and AddConfig both receive the finished
        // _dt under the same _id.
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}

/*
 * Sets up a Reborn passive that spreads one sub-skill per blade at evenly spaced start angles.
 * Each hit deals damage and applies a ForceShove and a SpeedDown effect to the target. It uses the
 * 4.5f pointer value, Wpon1FxName and the outside type, and moves the blades with the Longer orbit
 * trigger. InitConfig fills _dt and registers it, the passive entry and this object under one id.
 * GetSkillMain then finds the owner and calls GetFirstSkillBase, which reads _dt, so
 * initialization has to come first. Unlike the consecutive-id configs, trigger ids here are fixed,
 * and sub-skills get SkillPerfBase.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_200036 : SkillConfigWpon
    {
        public override void InitConfig()
        {
            // The same id keys RuneSkillDic, the passive config table and AddConfig, so they stay
            // in step.
            _id = "200036";
            // 设置符文属性
            BuffRuneData tempBuffRuneData = new BuffRuneData();
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 4.5f);
            // Both effects have probability 100, target the attacked character and have
            // SuperpositionMax 1. The slow's effectValue is SpeedDownBuff negated, e.g. 0.5 gives
            // -0.5.
            tempBuffRuneData.SetDamageBuff(new SkillEffect[]
            {
                new SkillEffect()
                {
                    // The shove lasts 0.2f with interval -1 and value 0; the slow lasts 0.3f with
                    // a 0.01f interval.
                    buffProbability = 100,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.ForceShove,
                    effectTime = 0.2f,
                    effectInterval = -1,
                    damageType = DamageType.Fixed,
                    effectValue = 0,
                    FxName = "",
                    SuperpositionMax = 1,
                },
                new SkillEffect()
                {
                    buffProbability =  100,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.SpeedDown,
                    effectTime = 0.3f,
                    effectInterval = 0.01f,
                    damageType = DamageType.Fixed,
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,
                    FxName = "",
                    SuperpositionMax = 1,
                },
            });
            RuneFxData fxData = new RuneFxData("", "", "109019", 0, 0, "", "0|0|0", 0);
            _dt = new RuneSkillData(_id, tempBuffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f, pointerDt, fxData);
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

            // Binds the passive to ConditionType.Reborn through a no-parameter condition built
            // from 100.
            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem config = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id, true);
            ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, config);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }


        /// <summary>
        /// Each call rewrites the shared _dt.RuneFxData.Projectile from the local player's weapon
        /// component, not from ctrl. A non-positive InitBladeCount gives an empty list.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;
            List<SubSkillBase> listSubSkill = new List<SubSkillBase>();
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                SubSkillBase subSkil = new SubSkillAround(i);
                SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkil.SetSkillTarget(target);
                // The second id is SkillId plus "1", e.g. "200036" becomes "2000361".
                subSkil.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                listSubSkill.Add(subSkil);

                List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();

                // Ids are fixed at 1 to 5, so a missing sound leaves a gap and the chain starts at
                // 2.
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    triggerList.Add(new SkillTrigger_PlaySound(1, subSkil, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));

                triggerList.Add(new SkillTrigger_PlayFx(2, subSkil, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale, 0, true));

                // Blade i starts at i * 360 / InitBladeCount degrees, e.g. 4 blades give 0, 90,
                // 180 and 270. The 1 and -12 match the other 4.5f outside configs.
                triggerList.Add(new SkillTrigger_PlayAround_Longer(3, subSkil,
                    new SkillTriggerCondition_Broadcast(subSkil.Notify), _dt.Speed, _dt.Distance,
                    i * 360f / MgrNewMain.instance.Params.InitBladeCount, 1, BodyBips.None, -12, true));

                // Checks enemies only, on the Body, Weapon and Shield layers, on enter and stay.
                triggerList.Add(new SkillTrigger_CheckCollider(4, subSkil, new SkillTriggerCondition_Broadcast(subSkil.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                    new[] { (int)CharacterColliderLayer.Body, (int)CharacterColliderLayer.Weapon, (int)CharacterColliderLayer.Shield },
                    SkillTargetEnum.Enemy, 0.2f, 0, false));

                // Uses the plain hit trigger aimed at BodyEffectRoot, with a new buff array for
                // each blade.
                triggerList.Add(new SkillTrigger_Hit(5, subSkil, new SkillTriggerCondition_Broadcast(subSkil.Notify),
                    _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

                subSkil.SetTriggers(triggerList.ToArray());
                // The base performance object is used here in place of the NextSkill variant.
                subSkil.SkillPerf = new SkillPerfBase(subSkil);
            }
            return listSubSkill;
        }

        public override SkillMain GetSkillMain(string ownerId)
        {
            // No player for ownerId gives null.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                // The outside type is assigned before Init runs.
                SkillMainAround testSkillMain = new SkillMainAround()
                {
                    AroundSkilType = AroundSkillType.WponOutside
                };
                testSkillMain.Init(_dt.SkillId, GetFirstSkillBase(ctrl), false);
                return testSkillMain;
            }
            return null;
        }
    }
}

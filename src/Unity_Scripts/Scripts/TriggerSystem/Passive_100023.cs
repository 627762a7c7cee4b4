/*
 * Defines passive 100023, which fires on ConditionType.KillPlayerByWpon. Its rune data is a Damage
 * function using DamageType.AttackPercent, with HitCount raised to 999. GetFirstSkillBase builds
 * one SubSkillBase by hand. It targets through RuneFxData.SkillTarget and adds an optional sound
 * trigger and an always-present effect trigger. A collider check and a hit trigger follow, both
 * waiting on the sub-skill's Notify broadcasts. InitConfig must run before GetFirstSkillBase,
 * because _dt is assigned only there.
 */
using SkillTrigger;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_100023: SkillConfigBase_Abs
    {
        public Passive_100023()
        {
        }
        public override void InitConfig()
        {
            _id = "100023";

            BuffRuneData buff = new BuffRuneData();
            PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
           // HitCount is changed after construction, and its value of 999 later becomes the hit
           // count of the Hit trigger.
           var fxData = new RuneFxData(string.Empty, "109025_6", string.Empty, 0f, 0f, string.Empty, "0|0|0", 0, 1);
           fxData.HitCount = 999;

            // This is the one passive in this set that uses FunctionType.Damage with
            // DamageType.AttackPercent, and it passes 1 where the others pass 0.
            _dt = new RuneSkillData(_id, buff, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointDt, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            // The condition is KillPlayerByWpon, not the Reborn used by most passives here.
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.KillPlayerByWpon, condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override System.Collections.Generic.List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            System.Collections.Generic.List<SubSkillBase> skillBase = new System.Collections.Generic.List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();

            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);

            subSkillBase.SetSkillTarget(target);
            // The second id appends "1" to the skill id, so "100023" becomes "1000231".
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            skillBase.Add(subSkillBase);

            // No animation trigger is built, so indices 0 and 3 stay unused, and the sound at
            // index 1 is added only when FxSound is non-empty.
            var triggerBases = new System.Collections.Generic.List<SkillTriggerBase>();

            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                triggerBases.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
            }

            // Unlike 100022, this effect trigger passes 1.23f in place of 0f.
            triggerBases.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 1.23f, _dt.FxScale));

            // On each Notify broadcast, this checks Enter events on the Player, PlayerHit and
            // Character layers against SkillTargetEnum.Enemy, passing 999f, 0.83f and false as
            // given.
            triggerBases.Add(
                new SkillTrigger_CheckCollider(4, subSkillBase,new SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                    SkillCollider.OnTriggerType.Enter
                    , new int[]{(int)BodyLayers.Player, (int)BodyLayers.PlayerHit, (int)BodyLayers.Character }
                    , SkillTargetEnum.Enemy
                    , 999f
                    , 0.83f
                    , false
                )
            );
        
            // Hit waits for the same broadcast and takes RuneFxData.HitCount, which InitConfig set
            // to 999.
            triggerBases.Add(new SkillTrigger_Hit(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage,  _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            // The triggers are set once the list is complete, and SkillPerf is attached last.
            subSkillBase.SetTriggers(triggerBases.ToArray());
            subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
            return skillBase;
        }
    }
}

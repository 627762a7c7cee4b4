/*
 * Builds a passive orbiting skill under id 200041, which is registered to fire on the Reborn
 * condition and carries no on-hit buffs. Its InitConfig data matches 200039. GetSkillMain resolves
 * the owner, marks the main skill WponInside and fills it through GetFirstSkillBase. That method
 * makes one SubSkillAround per InitBladeCount, each with the gun-style orbit trigger given -1
 * where 200040 passes 1. Each sub-skill uses the plain hit trigger and a SkillPerfBase instead of
 * SkillPerfSpecial_NextSkill.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_200041 : SkillConfigWpon
    {
        public Passive_200041()
        { }
        public override void InitConfig()
        {
            _id = "200041";
            BuffRuneData buff = new BuffRuneData();
            // The pointer speed is copied from InitBladeSpeed at InitConfig time with a range of
            // 2.5, the same as 200039 and 200043.
            PointerDt pointer = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 2.5f);
            RuneFxData fx = new RuneFxData("", "109011_1", "109019", 0, 0, "", "0|0|0", 0, 1);
            _dt = new RuneSkillData(_id, buff, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointer, fx);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam skillTriggerCondition_NoParam = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, skillTriggerCondition_NoParam, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);
            // _id keys all three registrations, so the rune data, passive item and config stay
            // paired.
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            // The second weapon's effect name is taken from the local player, not ctrl, and stored
            // into the shared _dt before the triggers read it.
            _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon2FxName;
            List<SubSkillBase> result = new List<SubSkillBase>();
            // InitBladeCount sets the number of blades. When it is 0, the method returns an empty
            // list without dividing by it.
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                SubSkillBase subSkillBase = new SubSkillAround(i);
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
                subSkillBase.SetSkillTarget(skillTarget);
                // The sub-skill key is the id with "1" appended: "2000411".
                subSkillBase.Init(ctrl, _dt.SkillId, $"{_dt.SkillId}1");
                result.Add(subSkillBase);

                List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
                // With an empty FxSound, no sound trigger is added and the effect trigger keeps id
                // 2.
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    triggers.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                triggers.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, fxScale: _dt.FxScale));
                // The start angles split 360 degrees evenly: with 6 blades, i = 2 starts at 2 *
                // 360 / 6 = 120 degrees.
                triggers.Add(new SkillTrigger_PlayAround_Gun(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount, -1));
                triggers.Add(new SkillTrigger_CheckCollider(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy));
                triggers.Add(new SkillTrigger_Hit(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, hitCount: 999, hitKey: _dt.RuneFxData.Hit, buffs: _dt.BuffList.ToArray(), hitSound: _dt.RuneFxData.HitSound));

                subSkillBase.SetTriggers(triggers.ToArray());

                // A plain SkillPerfBase is attached here, where 200039 and 200040 use
                // SkillPerfSpecial_NextSkill.
                subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
            }
            return result;
        }
        public override SkillMain GetSkillMain(string ownerId)
        {
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl!=null)
            {
                SkillMainAround skillMainAround = new SkillMainAround();
                skillMainAround.AroundSkilType = AroundSkillType.WponInside;

                skillMainAround.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return skillMainAround;
            }
            // Returns null when no game player matches ownerId.
            return null;
        }
    }
}

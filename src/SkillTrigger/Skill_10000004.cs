/*
 * Sets up rune skill 10000004, a ring of six projectiles around the caster, each followed by a
 * return stage. InitConfig builds _dt with a pointer of range 15, a hit count of 999 and random
 * search, then registers it. GetFirstSkillBase builds one sub-skill per 60 degree direction. Each
 * places its effect one unit out along its direction, flies on a reflecting follow path, and has
 * its own child from AddChild chained to it. The trigger id counter keeps counting across loop
 * passes, so later directions get higher ids and longer flight values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{

    public class Skill_10000004 : SkillConfigBase_Abs
    {
        public Skill_10000004()
        {

        }

        public override void InitConfig()
        {
            //S级符石 火焰拳
            _id = "10000004";

            //构建符石
            var runeData = new BuffRuneData();
            
            //注意：！！！发射物是从身体附近发射

            //指示类型-直线 15m
            var pointer = new PointerDt(PointerType.Fly, 15f, 80f);

            var fxData = new RuneFxData("", "109048", "109019", 0f, 0, "", "0|0|0", 0, 1f);
            fxData.FxSound = "1";
            fxData.HitSound = "1001";

            //符石伤害值100，攻击力百分比
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 1f, 14, pointer, fxData);
            // HitCount is set on the effect data after construction. The first-stage hit trigger
            // reads it from here, while the child's hit uses a literal 999.
            _dt.RuneFxData.HitCount = 999;
            _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();


            //基础
            int process = 1;
            // With six directions, nAngle is 360 / 6 = 60, so the directions are 0, 60, 120, 180,
            // 240 and 300 degrees.
            int angle = 6;
            float nAngle = 360f / angle;
            // process is never reset, so pass 0 uses ids 1 and 3 to 6, and pass 1 uses 7 to 10.
            // The fly value 2 + process × 0.15 is therefore 2.6 for i = 0 (id 4), 3.2 for i = 1
            // (id 8), and so on up to 5.6 for i = 5 (id 24).
            for (int i = 0; i < angle; i++)
            {
                SubSkillBase one = new SubSkillBase();
                // The ids are the skill id plus the index, from "100000040" to "100000045".
                one.Init(ctrl, _dt.SkillId, _dt.SkillId + "" + i);  //此技能id，释放者，该技能释放者的身份id
                // Vector3.up scaled by i × nAngle gives (0, i × 60, 0), for example (0, 120, 0)
                // when i = 2.
                SkillTarget tt = new SkillTarget(Vector3.up * i * nAngle, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
                one.SetSkillTarget(tt);

                List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
                // Only the first direction gets a sound, and the non-empty check on FxSound is not
                // used here. process++ hands out 1 and leaves process at 2, so the effect's
                // ++process gives 3.
                if (i == 0)
                {
                    triggers.Add(new SkillTrigger_PlaySound(process++, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                        _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
                }

                // Rotating forward by i × 60 about the y axis gives a unit offset. For i = 1 this
                // is about (0.866, 0, 0.5), which is written into the "x|0|z" position string.
                Vector3 pos =  (Quaternion.Euler(0, i * nAngle, 0) * Vector3.forward);
                // This effect starts at time 0 instead of FxDelay, and it uses RuneFxData.FxScale
                // rather than _dt.FxScale.
                triggers.Add(new SkillTrigger_PlayFx(++process, one, new SkillTriggerCondition_Time(0f),
              _dt.RuneFxData.Projectile, pos.x + "|0|" + pos.z, false, 0f, _dt.RuneFxData.FxScale, 0, false));

                //飞行
                triggers.Add(new SkillTrigger_Fly(++process, one, new SkillTriggerCondition_Broadcast(one.Notify),
                    FlyType.ReflectFollow, new FlyAction.FlyParam_Reflect(_dt.Speed, _dt.Distance,999, 2f+process*0.15f)
                    ,0,true,false));

                //碰撞
                triggers.Add(new SkillTrigger_CheckCollider(++process, one, new SkillTriggerCondition_Broadcast(one.Notify),
                     SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer, (int)MapLayerEnum.EnemyLayer3,(int)MapLayerEnum.DisAllPlayerOutlineLayers }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.3f, 0, false));

                //伤害
                triggers.Add(new SkillTrigger_Hit(++process, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount,
                    _dt.RuneFxData.Hit, new SkillEffect[0], _dt.RuneFxData.HitSound,BodyBips.BodyEffectRoot));


                // The first-stage hit passes an empty effect array, so only the child's hit
                // carries _dt.BuffList. This stage's collider targets the rune's SkillTarget and
                // includes DisAllPlayerOutlineLayers.
                one.SetTriggers(triggers.ToArray());
                // This perf is assigned before AddChild, because AddChild calls SetNextSkill on
                // it.
                one.SkillPerf = new SkillPerfFly_SameFx(one);

                list.Add(one);

                // Each direction gets its own child, so twelve sub-skills are built but only six
                // are returned.
                AddChild(ctrl, one);
            }
            return list;
        }

        /// <summary>
        /// Builds the same second stage as in Skill_10000001: a return flight at double speed and a
        /// hit with count 999 and the rune's buffs. Every child gets the skill id plus "2" as its
        /// id.
        /// </summary>
        private void AddChild(CharacterBaseCtrl ctrl, SubSkillBase parent)
        {
            SubSkillBase one = new SubSkillBase();
            one.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");  //此技能id，释放者，该技能释放者的身份id
            SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            one.SetSkillTarget(tt);

            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                triggers.Add(new SkillTrigger_PlaySound(1, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
            }

            triggers.Add(new SkillTrigger_PlayFx(2, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
               _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.FxScale,0, true));

            //飞行
            triggers.Add(new SkillTrigger_DartBackFly(3, one, new SkillTriggerCondition_Broadcast(one.Notify),
                 new FlyAction.FlyParam(_dt.Speed * 2, _dt.Distance)));

            //碰撞
            triggers.Add(new SkillTrigger_CheckCollider(4, one, new SkillTriggerCondition_Broadcast(one.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer, (int)MapLayerEnum.EnemyLayer2, (int)MapLayerEnum.EnemyLayer3 }, SkillTargetEnum.Enemy, 0.5f, 0, false));

            triggers.Add(new SkillTrigger_Hit(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, 999,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            one.SetTriggers(triggers.ToArray());
            one.SkillPerf = new SkillPerfBase(one);

            parent.SkillPerf.SetNextSkill(one);
        }
    }
}

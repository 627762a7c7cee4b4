/*
 * Defines six passive skills that spawn a ring of projectiles around a player, each with its own
 * registration data and trigger chain. InitConfig builds the skill's RuneSkillData into _dt. It
 * then registers that data, a Reborn passive entry and the config object itself with the
 * ParseSkillTxt singleton, keyed by the skill's numeric id as a string. GetSkillMain resolves the
 * owner through RoomDataManager and gives a SkillMainAround the list built by GetFirstSkillBase.
 * That list holds one SubSkillAround per InitBladeCount, each carrying ordered triggers for an
 * optional sound, the projectile effect, flight, collision checks and the hit. InitConfig must run
 * first because both later methods read _dt, and four of the GetFirstSkillBase variants write the
 * local player's weapon effect name back into _dt.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    #region CharacterData_Change
    /// <summary>
    /// 被动技能_200018
    /// </summary>
    public class Passive_200018 : SkillConfigWpon
    {
        /// <summary>
        /// The constructor does nothing, so an instance has no usable _dt until InitConfig has been
        /// called on it.
        /// </summary>
        public Passive_200018()//通常技能
        {
        }

        /// <summary>
        /// Builds the full skill description in one pass and publishes it under _id in three places
        /// on the ParseSkillTxt singleton: RuneSkillDic, PassiveSkillConfig.Dic and AddConfig.
        /// GetFirstSkillBase and GetSkillMain both depend on the _dt assigned here.
        /// </summary>
        public override void InitConfig()
        {
            // The numeric id becomes the string "200018". That same string is the key in every
            // registration below and becomes _dt.SkillId, from which the sub-skill ids are later
            // built.
            _id = 200018.ToString();
            //特效表现
            BuffRuneData buffRuneData = new BuffRuneData();
            //运动
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 4.5f);
            // Both damage-side effects target the hit character and have a 100 buff probability.
            // The ForceShove lasts 0.2 with interval -1. The SpeedDown lasts 0.3 with interval
            // 0.01 and takes the negative of the shared SpeedDownBuff parameter, so a parameter of
            // 0.5 is stored as -0.5. Each caps stacking at 1.
            buffRuneData.SetDamageBuff(new SkillEffect[] {
                new SkillEffect//击飞
                {
                    // The same two-effect block is repeated in 200020, 200022 and 200024. A change
                    // to the shove or slow here does not reach those classes.
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.ForceShove,//击飞
                    effectTime = 0.2f,//技能持续时间
                    effectInterval = -1,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = 0,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                },
                new SkillEffect//减速
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.SpeedDown,//减速
                    effectTime = 0.3f,//技能持续时间
                    effectInterval = 0.01f,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                }
            });
            //特效表现
            RuneFxData runeFxData = new RuneFxData("", "109011", "109019", 0, 0, "", "0|0|0", 0, 1);
            // _dt wraps the buff data, the movement data (SelfArea pointer with the shared
            // InitBladeSpeed and a 4.5 distance) and the effect data. Its Speed, Distance,
            // DamageType, Damage, BuffList and RuneFxData feed every trigger built in
            // GetFirstSkillBase.
            _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointerDt, runeFxData);
            // The skill data is stored under _id, so the same id string reaches this registry, the
            // passive dictionary and AddConfig.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            //添加二段技能触发配置
            SkillTriggerCondition_NoParam triggerParam_StartBladeGrid = new SkillTriggerCondition_NoParam(100);
            // Pairs the Reborn condition with a NoParam condition built from 100 and points it at
            // this skill's own id. The passive entry and the skill share one key.
            PassiveSkillConfig.PassiveConfigItem passiveConfigItem = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, triggerParam_StartBladeGrid, _id, true);
            // The passive entry is added under the same _id key as the skill data above.
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, passiveConfigItem);
            //--------------------------------解析配置完毕------------------------
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }


        /// <summary>
        /// Builds one sub-skill per InitBladeCount and spreads them evenly around the owner. Before
        /// the loop it overwrites _dt.RuneFxData.Projectile with the local player's first weapon
        /// effect name, whatever ctrl is passed in. _dt is shared, so every sub-skill and any later
        /// call see that value.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            //投射物
            _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;

            // If InitBladeCount is 0 or below, the loop never runs and an empty list is returned;
            // the angle division below is then never reached.
            List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
            //4个子弹
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                // The loop index is handed to SubSkillAround and also sets the starting angle of
                // that projectile's flight.
                SubSkillBase subSkillBase = new SubSkillAround(i);
                // Both positions start at Vector3.zero, and the target kind is the integer
                // RuneFxData.SkillTarget cast to SkillTargetEnum.
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(skillTarget);
                // Every sub-skill in this loop gets the same second id, _dt.SkillId followed by
                // "1", here "2000181".
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                // The sub-skill is listed before its triggers exist. SubSkillAround derives from
                // SubSkillBase and is therefore a reference type, so the list entry still receives
                // the SetTriggers and SkillPerf assignments made later in the loop.
                subSkillBases.Add(subSkillBase);

                // The triggers are numbered 1 to 5 in order. Sound and the projectile effect wait
                // on a FxDelay time condition; flight, collision and hit wait on a broadcast from
                // this sub-skill's Notify. The flight's start angle is i * 360 / InitBladeCount:
                // with 4 blades the four projectiles start at 0, 90, 180 and 270 degrees.
                // Collision uses EnterAndStay against the enemy with the layers given inline, and
                // the hit carries _dt's damage, hit effect, buff list and hit sound.
                List<SkillTriggerBase> allSkillTrigger = new List<SkillTriggerBase>();
                //客户端案件
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    // The sound trigger is only added when FxSound is non-empty. Without it the
                    // list starts at id 2, and the remaining ids do not shift.
                    allSkillTrigger.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                //播放飞翔的子弹
                //_dt.FxScale 缩放
                allSkillTrigger.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));

                //启动子弹围绕飞行
                allSkillTrigger.Add(new SkillTrigger_PlayAround_Fly(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount));

                //开始检测碰撞
                allSkillTrigger.Add(new SkillTrigger_CheckCollider(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 16, 19 }, SkillTargetEnum.Enemy, 0.2f));

                //伤害
                allSkillTrigger.Add(new SkillTrigger_Hit(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                // Triggers are installed once, after the whole list is assembled, as an array copy
                // of it.
                subSkillBase.SetTriggers(allSkillTrigger.ToArray());
                // Each sub-skill gets its own SkillPerfSpecial_NextSkill bound to itself.
                subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase);
            }
            // Every sub-skill is already fully set up when returned, in index order.
            return subSkillBases;
        }

        /// <summary>
        /// Returns null when no player matches ownerId. Otherwise it returns a SkillMainAround
        /// marked WponOutside and built from a freshly generated sub-skill list.
        /// </summary>
        public override SkillMain GetSkillMain(string ownerId)
        {
            // The owner comes from the room's player lookup. That owner goes to each sub-skill's
            // Init, while the projectile name still comes from the local player.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                SkillMainAround Skill = new SkillMainAround();
                // The placement mode is assigned before Init is called with the sub-skills.
                Skill.AroundSkilType = AroundSkillType.WponOutside;
                // GetFirstSkillBase runs here, so every call to GetSkillMain rebuilds the
                // sub-skills and rewrites the projectile name in _dt.
                Skill.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return Skill;
            }
            // Callers must handle null here; no sub-skills are built for an unknown owner.
            return null;
        }
    }
    /// <summary>
    /// 被动等级技能_200020
    /// </summary>
    public class Passive_200020 : SkillConfigWpon
    {
        /// <summary>
        /// Setup happens only in InitConfig; the constructor leaves _dt untouched.
        /// </summary>
        public Passive_200020()//通常技能
        {
        }

        /// <summary>
        /// The registration is the same as 200018 except for the id "200020". The buffs, movement,
        /// effect data and Reborn passive entry are identical.
        /// </summary>
        public override void InitConfig()
        {
            // The id string "200020" keys all three registrations and becomes _dt.SkillId.
            _id = 200020.ToString();
            //特效表现
            BuffRuneData buffRuneData = new BuffRuneData();
            //运动
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 4.5f);
            // Same shove plus slow pair on the hit target, with the slow value being the negated
            // SpeedDownBuff parameter.
            buffRuneData.SetDamageBuff(new SkillEffect[] {
                new SkillEffect//击飞
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.ForceShove,//击飞
                    effectTime = 0.2f,//技能持续时间
                    effectInterval = -1,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = 0,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                },
                new SkillEffect//减速
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.SpeedDown,//减速
                    effectTime = 0.3f,//技能持续时间
                    effectInterval = 0.01f,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                }
            });
            //特效表现
            RuneFxData runeFxData = new RuneFxData("", "109011", "109019", 0, 0, "", "0|0|0", 0, 1);
            // _dt is built from a SelfArea pointer with distance 4.5 and the same effect data as
            // 200018.
            _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointerDt, runeFxData);
            // This id is stored in the skill data registry, the passive dictionary and AddConfig,
            // keyed by _id each time.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            //添加二段技能触发配置
            SkillTriggerCondition_NoParam triggerParam_StartBladeGrid = new SkillTriggerCondition_NoParam(100);
            // The passive entry is triggered on Reborn with the same NoParam(100) condition.
            PassiveSkillConfig.PassiveConfigItem passiveConfigItem = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, triggerParam_StartBladeGrid, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, passiveConfigItem);
            //--------------------------------解析配置完毕------------------------
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        /// <summary>
        /// Unlike 200018, this method does not set _dt.RuneFxData.Projectile. The effect trigger
        /// plays whatever Projectile value _dt.RuneFxData already holds.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            // With InitBladeCount at zero or below, the result is an empty list.
            List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
            //4个子弹
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                // The index i selects both the sub-skill slot and its start angle.
                SubSkillBase subSkillBase = new SubSkillAround(i);
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(skillTarget);
                // All sub-skills share the second id "2000201".
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                subSkillBases.Add(subSkillBase);

                // The chain has six triggers: flight uses the DirFly variant, and a ShowFullPower
                // trigger on the same broadcast is inserted as id 4. Collision becomes 5 and hit
                // becomes 6; the collision layers and 0.2 value match 200018.
                List<SkillTriggerBase> allSkillTrigger = new List<SkillTriggerBase>();
                //客户端案件
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    // The sound is skipped for an empty FxSound, so id 1 may be absent.
                    allSkillTrigger.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                //播放飞翔的子弹
                //_dt.FxScale 缩放
                allSkillTrigger.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));

                //启动子弹围绕飞行
                allSkillTrigger.Add(new SkillTrigger_PlayAround_DirFly(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount));

                //显示满能量效果状态
                allSkillTrigger.Add(new SkillTrigger_ShowFullPower(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify)));

                //开始检测碰撞
                allSkillTrigger.Add(new SkillTrigger_CheckCollider(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 16, 19 }, SkillTargetEnum.Enemy, 0.2f));

                //伤害
                allSkillTrigger.Add(new SkillTrigger_Hit(6, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                // The array is taken after all six triggers are added, so order and ids are fixed
                // here.
                subSkillBase.SetTriggers(allSkillTrigger.ToArray());
                // The per-sub-skill performance object is bound to its own sub-skill.
                subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase);
            }
            // The list comes back in loop order, one entry per blade.
            return subSkillBases;
        }

        /// <summary>
        /// Same lookup and null return as 200018, with WponOutside placement.
        /// </summary>
        public override SkillMain GetSkillMain(string ownerId)
        {
            // A null result for ownerId ends the method with null.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                SkillMainAround Skill = new SkillMainAround();
                // Outside placement, as in 200018.
                Skill.AroundSkilType = AroundSkillType.WponOutside;
                Skill.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return Skill;
            }
            return null;
        }
    }
    /// <summary>
    /// 被动技能_200021
    /// </summary>
    public class Passive_200021 : SkillConfigWpon
    {
        /// <summary>
        /// All state is filled by InitConfig.
        /// </summary>
        public Passive_200021()//通常技能
        {
        }

        /// <summary>
        /// This skill differs from 200018: the damage buff list is empty and a function buff is set
        /// instead. The pointer distance is 2.5 instead of 4.5, and the effect data uses
        /// "109011_1".
        /// </summary>
        public override void InitConfig()
        {
            // The id string "200021" keys the registrations.
            _id = 200021.ToString();
            //特效表现
            BuffRuneData buffRuneData = new BuffRuneData();
            //运动
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 2.5f);
            // An empty damage list leaves the hit trigger with no on-hit effects unless the
            // function buffs are merged into BuffList elsewhere.
            buffRuneData.SetDamageBuff(new SkillEffect[] { });
            // The single function buff is a STOP on the attacker with probability 100, duration
            // 999, interval -1 and stacking capped at 1.
            buffRuneData.SetFunctionBuff(new SkillEffect[] {
                new SkillEffect//时停
                {
                    // The STOP effect targets Atker, while the shove and slow effects in the other
                    // classes target Beattacker.
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Atker,//buff目标
                    effectType = SkillEffectType.STOP,//时停
                    effectTime = 999,//技能持续时间
                    effectInterval = -1,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = 0,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                }
            });

            //特效表现
            RuneFxData runeFxData = new RuneFxData("", "109011_1", "109019", 0, 0, "", "0|0|0", 0, 1);
            // The movement data here carries the 2.5 distance, so _dt.Distance given to the flight
            // trigger comes from a shorter setting than the 4.5 classes.
            _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointerDt, runeFxData);
            // The skill data registry gets this id's data.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            //添加二段技能触发配置
            SkillTriggerCondition_NoParam triggerParam_StartBladeGrid = new SkillTriggerCondition_NoParam(100);
            // The same Reborn passive entry pattern applies, pointing at this skill's own id.
            PassiveSkillConfig.PassiveConfigItem passiveConfigItem = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, triggerParam_StartBladeGrid, _id, true);
            // The passive dictionary gets this entry under _id.
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, passiveConfigItem);
            //--------------------------------解析配置完毕------------------------
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        /// <summary>
        /// As in 200020, the projectile name is not overwritten. The DirFly flight here gets four
        /// extra arguments (-1, BodyBips.None, 0f, true), and collision uses layers 12, 19 and 20
        /// with 0.6 instead of 0.2.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            // The list holds one sub-skill per InitBladeCount; if the count is zero or below it
            // comes back empty.
            List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
            //4个子弹
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                SubSkillBase subSkillBase = new SubSkillAround(i);
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(skillTarget);
                // Every sub-skill here shares the second id "2000211".
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                subSkillBases.Add(subSkillBase);

                // The trigger ids run up to 6 because ShowFullPower is id 4, as in 200020.
                List<SkillTriggerBase> allSkillTrigger = new List<SkillTriggerBase>();
                //客户端案件
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    // The sound trigger is only added when FxSound has text.
                    allSkillTrigger.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                //播放飞翔的子弹
                //_dt.FxScale 缩放
                allSkillTrigger.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));

                //启动子弹围绕飞行
                allSkillTrigger.Add(new SkillTrigger_PlayAround_DirFly(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount, -1, BodyBips.None, 0f, true));

                //显示满能量效果状态
                allSkillTrigger.Add(new SkillTrigger_ShowFullPower(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify)));

                //开始检测碰撞
                allSkillTrigger.Add(new SkillTrigger_CheckCollider(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 0.6f));

                //伤害
                allSkillTrigger.Add(new SkillTrigger_Hit(6, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                // The triggers are fixed once per sub-skill, after all adds.
                subSkillBase.SetTriggers(allSkillTrigger.ToArray());
                // The next-skill performance object is attached to the same sub-skill it wraps.
                subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase);
            }
            // The sub-skills are returned in angle order.
            return subSkillBases;
        }

        /// <summary>
        /// This is one of only two classes here that use WponInside; 200023 is the other.
        /// </summary>
        public override SkillMain GetSkillMain(string ownerId)
        {
            // Owner lookup by id; if no player is found, the method returns null.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                SkillMainAround Skill = new SkillMainAround();
                // Inside placement, in contrast to the WponOutside used by 200018, 200020, 200022
                // and 200024.
                Skill.AroundSkilType = AroundSkillType.WponInside;
                Skill.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return Skill;
            }
            return null;
        }
    }
    /// <summary>
    /// 被动技能_200022
    /// </summary>
    public class Passive_200022 : SkillConfigWpon
    {
        /// <summary>
        /// The constructor is empty; InitConfig supplies the data.
        /// </summary>
        public Passive_200022()//通常技能
        {
        }

        /// <summary>
        /// The registration is the same as 200018 apart from the id "200022".
        /// </summary>
        public override void InitConfig()
        {
            // The id string "200022" keys the registrations.
            _id = 200022.ToString();
            //特效表现
            BuffRuneData buffRuneData = new BuffRuneData();
            //运动
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 4.5f);
            // The damage list is again the shove plus negated slow pair.
            buffRuneData.SetDamageBuff(new SkillEffect[] {
                new SkillEffect//击飞
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.ForceShove,//击飞
                    effectTime = 0.2f,//技能持续时间
                    effectInterval = -1,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = 0,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                },
                new SkillEffect//减速
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.SpeedDown,//减速
                    effectTime = 0.3f,//技能持续时间
                    effectInterval = 0.01f,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                }
            });

            //特效表现
            RuneFxData runeFxData = new RuneFxData("", "109011", "109019", 0, 0, "", "0|0|0", 0, 1);
            // The movement data uses distance 4.5, like 200018.
            _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointerDt, runeFxData);
            // The skill data is registered under _id.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            //添加二段技能触发配置
            SkillTriggerCondition_NoParam triggerParam_StartBladeGrid = new SkillTriggerCondition_NoParam(100);
            // This id gets a Reborn passive entry with NoParam(100).
            PassiveSkillConfig.PassiveConfigItem passiveConfigItem = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, triggerParam_StartBladeGrid, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, passiveConfigItem);
            //--------------------------------解析配置完毕------------------------
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        /// <summary>
        /// Like 200018 this writes the first weapon's effect name into the shared _dt. Flight uses
        /// the FlyBulletGroup trigger with extra arguments 1, BodyBips.None, -12f and true;
        /// collision and hit match 200018.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            //投射物
            _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;

            // The list starts empty and gets one entry per loop pass.
            List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
            //4个子弹
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                SubSkillBase subSkillBase = new SubSkillAround(i);
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(skillTarget);
                // Every sub-skill shares the second id "2000221".
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                subSkillBases.Add(subSkillBase);

                // The five-trigger order matches 200018, with only the flight trigger type and its
                // trailing arguments changed.
                List<SkillTriggerBase> allSkillTrigger = new List<SkillTriggerBase>();
                //客户端案件
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    // The sound trigger is conditional on a non-empty FxSound.
                    allSkillTrigger.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                //播放飞翔的子弹
                //_dt.FxScale 缩放
                allSkillTrigger.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));

                //启动子弹围绕飞行
                allSkillTrigger.Add(new SkillTrigger_PlayAround_FlyBulletGroup(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount, 1, BodyBips.None, -12f, true));

                //开始检测碰撞
                allSkillTrigger.Add(new SkillTrigger_CheckCollider(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 16, 19 }, SkillTargetEnum.Enemy, 0.2f));

                //伤害
                allSkillTrigger.Add(new SkillTrigger_Hit(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                // Triggers are set after the chain is complete.
                subSkillBase.SetTriggers(allSkillTrigger.ToArray());
                // Each sub-skill's SkillPerf wraps itself.
                subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase);
            }
            // The returned sub-skills are fully configured.
            return subSkillBases;
        }



        /// <summary>
        /// The owner lookup, the null return and WponOutside placement match 200018.
        /// </summary>
        public override SkillMain GetSkillMain(string ownerId)
        {
            // A missing owner means null is returned.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                SkillMainAround Skill = new SkillMainAround();
                // Outside placement.
                Skill.AroundSkilType = AroundSkillType.WponOutside;
                Skill.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return Skill;
            }
            return null;
        }
    }
    /// <summary>
    /// 被动技能_200023
    /// </summary>
    public class Passive_200023 : SkillConfigWpon
    {
        /// <summary>
        /// The constructor is empty.
        /// </summary>
        public Passive_200023()//通常技能
        {
        }

        /// <summary>
        /// Differs from 200018: the pointer distance is 2.5, the effect data uses "109011_1", and
        /// there are no buffs at all, with an empty damage list and no function list set.
        /// </summary>
        public override void InitConfig()
        {
            // The id string "200023" keys the registrations.
            _id = 200023.ToString();
            //特效表现
            BuffRuneData buffRuneData = new BuffRuneData();
            //运动
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 2.5f);
            // With nothing here, the hit trigger gets an empty buff array unless BuffList is
            // filled elsewhere.
            buffRuneData.SetDamageBuff(new SkillEffect[] { });

            //特效表现
            RuneFxData runeFxData = new RuneFxData("", "109011_1", "109019", 0, 0, "", "0|0|0", 0, 1);
            // _dt takes the shorter 2.5 movement distance.
            _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointerDt, runeFxData);
            // The skill data is stored under _id.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            //添加二段技能触发配置
            SkillTriggerCondition_NoParam triggerParam_StartBladeGrid = new SkillTriggerCondition_NoParam(100);
            // This skill also fires on Reborn with the NoParam(100) condition.
            PassiveSkillConfig.PassiveConfigItem passiveConfigItem = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, triggerParam_StartBladeGrid, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, passiveConfigItem);
            //--------------------------------解析配置完毕------------------------
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }
        /// <summary>
        /// This is the only class here that takes the local player's second weapon effect name,
        /// Wpon2FxName. The rest of the method matches 200022 except that FlyBulletGroup gets -1
        /// and 0f, and collision uses layers 12, 19 and 20 with 0.2.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            //投射物
            _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon2FxName;
            // Empty input count gives an empty list.
            List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
            //4个子弹
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                SubSkillBase subSkillBase = new SubSkillAround(i);
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(skillTarget);
                // The sub-skills share the second id "2000231".
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                subSkillBases.Add(subSkillBase);

                // The chain has five triggers, ids 1 to 5, with sound optional.
                List<SkillTriggerBase> allSkillTrigger = new List<SkillTriggerBase>();
                //客户端案件
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    // The sound trigger is added only when FxSound is set.
                    allSkillTrigger.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                //播放飞翔的子弹
                //_dt.FxScale 缩放
                allSkillTrigger.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));

                //启动子弹围绕飞行
                allSkillTrigger.Add(new SkillTrigger_PlayAround_FlyBulletGroup(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount, -1, BodyBips.None, 0f, true));

                //开始检测碰撞
                allSkillTrigger.Add(new SkillTrigger_CheckCollider(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 0.2f));

                //伤害
                allSkillTrigger.Add(new SkillTrigger_Hit(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                // The assembled chain is installed as an array.
                subSkillBase.SetTriggers(allSkillTrigger.ToArray());
                // The performance object is bound per sub-skill.
                subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase);
            }
            // One configured sub-skill per blade.
            return subSkillBases;
        }

        /// <summary>
        /// Inside placement, paired with 200021.
        /// </summary>
        public override SkillMain GetSkillMain(string ownerId)
        {
            // Owner lookup; returns null on failure.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                SkillMainAround Skill = new SkillMainAround();
                // WponInside placement.
                Skill.AroundSkilType = AroundSkillType.WponInside;
                Skill.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return Skill;
            }
            return null;
        }
    }
    /// <summary>
    /// 被动技能_200024
    /// </summary>
    public class Passive_200024 : SkillConfigWpon
    {
        /// <summary>
        /// Construction does nothing; InitConfig fills _dt.
        /// </summary>
        public Passive_200024()//通常技能
        {
        }

        /// <summary>
        /// Registration is identical to 200018 apart from the id "200024".
        /// </summary>
        public override void InitConfig()
        {
            // The id string "200024" keys the registrations and becomes _dt.SkillId.
            _id = 200024.ToString();
            //特效表现
            BuffRuneData buffRuneData = new BuffRuneData();
            //运动
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 4.5f);
            // The same shove plus negated slow pair is applied to the hit target.
            buffRuneData.SetDamageBuff(new SkillEffect[] {
                new SkillEffect//击飞
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.ForceShove,//击飞
                    effectTime = 0.2f,//技能持续时间
                    effectInterval = -1,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = 0,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                },
                new SkillEffect//减速
                {
                    buffProbability = 100,//buff概率
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,//buff目标
                    effectType = SkillEffectType.SpeedDown,//减速
                    effectTime = 0.3f,//技能持续时间
                    effectInterval = 0.01f,//间隔时间
                    damageType = DamageType.Fixed,//伤害类型
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,//ATK加成
                    FxName = "",
                    SuperpositionMax = 1
                }
            });
            //特效表现
            RuneFxData runeFxData = new RuneFxData("", "109011", "109019", 0, 0, "", "0|0|0", 0, 1);
            // The movement distance is 4.5.
            _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointerDt, runeFxData);
            // Skill data registered under _id.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            //添加二段技能触发配置
            SkillTriggerCondition_NoParam triggerParam_StartBladeGrid = new SkillTriggerCondition_NoParam(100);
            // The Reborn passive entry for this id.
            PassiveSkillConfig.PassiveConfigItem passiveConfigItem = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, triggerParam_StartBladeGrid, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, passiveConfigItem);
            //--------------------------------解析配置完毕------------------------
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        /// <summary>
        /// Uses the first weapon's effect name like 200018, but flight uses the TurnBack trigger,
        /// and each sub-skill gets a distinct second id.
        /// </summary>
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            //投射物
            _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;
            // The list is empty when InitBladeCount is zero or below.
            List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
            //4个子弹
            for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
            {
                SubSkillBase subSkillBase = new SubSkillAround(i);
                SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(skillTarget);
                // Here the index is appended instead of "1": string plus int gives "2000240",
                // "2000241" and so on, so each sub-skill's second id differs.
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
                subSkillBases.Add(subSkillBase);

                // Five triggers: optional sound, effect, TurnBack flight, collision on layers 12,
                // 16 and 19 with 0.2, then hit.
                List<SkillTriggerBase> allSkillTrigger = new List<SkillTriggerBase>();
                //客户端案件
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    // The sound trigger is skipped when FxSound is empty.
                    allSkillTrigger.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                }
                //播放飞翔的子弹
                //_dt.FxScale 缩放
                allSkillTrigger.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));

                //启动子弹围绕飞行
                allSkillTrigger.Add(new SkillTrigger_PlayAround_FlyBullet_TurnBack(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount));

                //开始检测碰撞
                allSkillTrigger.Add(new SkillTrigger_CheckCollider(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 16, 19 }, SkillTargetEnum.Enemy, 0.2f));

                //伤害
                allSkillTrigger.Add(new SkillTrigger_Hit(5, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                // The trigger array is set once the chain is complete.
                subSkillBase.SetTriggers(allSkillTrigger.ToArray());
                // Each sub-skill's own performance object.
                subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase);
            }
            // Sub-skills are returned in index order.
            return subSkillBases;
        }

        /// <summary>
        /// Returns null for an unknown owner, otherwise an outside-placed SkillMainAround.
        /// </summary>
        public override SkillMain GetSkillMain(string ownerId)
        {
            // Owner lookup by id.
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl != null)
            {
                SkillMainAround Skill = new SkillMainAround();
                // WponOutside placement.
                Skill.AroundSkilType = AroundSkillType.WponOutside;
                Skill.Init(_dt.SkillId, GetFirstSkillBase(ctrl));
                return Skill;
            }
            return null;
        }
    }
    #endregion
}

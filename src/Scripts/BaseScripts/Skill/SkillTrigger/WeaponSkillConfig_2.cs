/*
 * Registers six weapon passives, each under its own id as a ConditionType.Reborn passive in
 * ParseSkillTxt, and builds their sub-skills on demand. GetFirstSkillBase gives every sub-skill an
 * optional timed sound trigger and, except in 200030, a timed effect trigger followed by
 * Notify-driven movement, collision and hit triggers; GetSkillMain finds the owner and wraps the
 * list in a SkillMain subtype. Besides 200030, a laser that always makes three sub-skills, the
 * configs split into inside ones (200027, 200029), reading Wpon2FxName with 2.5, movement
 * arguments -1 and 0 and collider array {12, 19, 20}, and outside ones (200026, 200028, 200032),
 * reading Wpon1FxName with 4.5, 1 and -12, {12, 16, 19} and a ForceShove plus SpeedDown buff.
 */
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using SkillTrigger;


namespace SkillTrigger
{
    /// <summary>
    /// Outside variant built on SubSkillAround_Bullet sub-skills and the FlyBulletAimTarget
    /// movement trigger, with each hit also applying the ForceShove and SpeedDown effects set up in
    /// InitConfig.
    /// </summary>
    public class Passive_200026 : SkillConfigWpon
        {
            public Passive_200026() : base()
            {

            }

            /// <summary>
            /// MgrNewMain.instance must already exist when this runs, since InitBladeSpeed and
            /// SpeedDownBuff are read from its Params here.
            /// </summary>
            public override void InitConfig()
            {
                _id = "200026";

                BuffRuneData buffData = new BuffRuneData();
                // The third argument is 4.5 here against 2.5 in the inside variants; the second is
                // the shared InitBladeSpeed parameter, read once when InitConfig runs.
                PointerDt skillParam = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed,
                    4.5f);
                // Both effects fire at probability 100 on the Beattacker with SuperpositionMax 1.
                // ForceShove lasts 0.2 with interval -1 and value 0; SpeedDown lasts 0.3, ticks at
                // 0.01 and takes SpeedDownBuff negated, so a parameter of 0.3 is stored as -0.3.
                buffData.SetDamageBuff(new SkillEffect()
                {
                    buffProbability = 100f,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.ForceShove,
                    effectTime = 0.2f,
                    effectInterval = -1f,
                    damageType = DamageType.Fixed,
                    effectValue = 0,
                    FxName = "",
                    SuperpositionMax = 1
                }, new SkillEffect()
                {
                    buffProbability = 100f,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.SpeedDown,
                    effectTime = 0.3f,
                    effectInterval = 0.01f,
                    damageType = DamageType.Fixed,
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,
                    FxName = "",
                    SuperpositionMax = 1
                });
                // The effect strings are passed through unchanged; outside variants use "109011"
                // where the inside ones use "109011_1".
                RuneFxData skillFX = new RuneFxData("", "109011", "109019", 0);
                _dt = new RuneSkillData(_id, buffData, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f,
                    skillParam, skillFX);
                // _id keys the rune table, the passive table and AddConfig alike, so each config
                // class here needs its own id string.
                BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

                //添加 被动技能：进入关卡时触发
                SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
                PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(
                    ConditionType.Reborn, condition, _id);
                BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

                BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
            }

            /// <summary>
            /// Builds one sub-skill per InitBladeCount; each gets trigger ids 1 to 5 (1 only when
            /// FxSound is set), a SkillTarget of zero vectors with id "0", and its own
            /// SkillPerfSpecial_NextSkill.
            /// </summary>
            public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
            {
                // Unlike 200025 and the inside variants, outside variants read Wpon1FxName; the
                // value is written onto the shared _dt on each call and passed to the PlayFx
                // trigger below.
                _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;

                var subSkillList = new List<SubSkillBase>();
                for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
                {
                    // SubSkillAround_Bullet is paired with SkillMainAround_Bullet in GetSkillMain;
                    // 200027 uses the same pair.
                    SubSkillBase subSkill = new SubSkillAround_Bullet(i);

                    SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                        (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    subSkill.SetSkillTarget(skillTarget);

                    // Appending the int gives each blade its own sub id: "200026" + 0 is
                    // "2000260", + 1 is "2000261"; the other configs here give every blade the
                    // suffix "1".
                    subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + i);

                    subSkillList.Add(subSkill);
                    List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
                    // The sound trigger is added only when FxSound is non-empty, so the array may
                    // start at trigger id 2.
                    if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    {
                        //要先播放音效再出特效，否则因为子弹速度特别快音效会被瞬间打断（受击音效默认加载了一个800ms的淡入淡出）
                        triggerList.Add(new SkillTrigger_PlaySound(1, subSkill,
                            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                    }

                    // Projectile, Position and FxScale come from _dt; the effect fires on the same
                    // FxDelay timer as the sound and sits after it in the array.
                    triggerList.Add(new SkillTrigger_PlayFx(2, subSkill,
                        new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile,
                        _dt.RuneFxData.Position, false, 0f, _dt.FxScale));

                    // The start angle is i * 360 / InitBladeCount, e.g. 3 blades sit at 0, 120 and
                    // 240 degrees; 1 and -12 are the values every outside variant passes, where
                    // inside ones pass -1 and 0.
                    triggerList.Add(new SkillTrigger_PlayAround_FlyBulletAimTarget(3, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount,
                        1, BodyBips.None, -12, true));
                    // Triggers 3 to 5 all wait on the sub-skill's Notify broadcast, while 1 and 2
                    // run off the FxDelay timer.
                    triggerList.Add(new SkillTrigger_CheckCollider(4, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new int[] { 12, 16, 19 }));
                    //敌人受击 
                    triggerList.Add(new SkillTrigger_Hit(5, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify),
                        _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                    // The array is built fresh for this blade, so no trigger object is shared
                    // between blades.
                    subSkill.SetTriggers(triggerList.ToArray());

                    // Each sub-skill gets its own SkillPerfSpecial_NextSkill bound to it.
                    subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill);
                }
                return subSkillList;
            }

            public override SkillMain GetSkillMain(string ownerId)
            {
                CharacterBaseCtrl skillOwner = RoomDataManager.instance.GetGamePlayer(ownerId);
                if (null != skillOwner)
                {
                    SkillMainAround_Bullet skillMain = new SkillMainAround_Bullet();
                    skillMain.Init(_dt.SkillId, GetFirstSkillBase(skillOwner));
                    // AroundSkilType is set after Init here, whereas 200025 sets it in an object
                    // initializer before Init.
                    skillMain.AroundSkilType = AroundSkillType.WponOutside;
                    return skillMain;
                }

                // Returns null when RoomDataManager has no player for ownerId; GetFirstSkillBase
                // then never runs.
                return null;
            }
        }


        /// <summary>
        /// Inside counterpart of 200026: the same SubSkillAround_Bullet and FlyBulletAimTarget
        /// pairing, but with Wpon2FxName, the 2.5 argument, no shove or slow effects, and
        /// WponInside.
        /// </summary>
        public class Passive_200027 : SkillConfigWpon
        {
            public Passive_200027() : base()
            {

            }

            public override void InitConfig()
            {
                _id = "200027";

                BuffRuneData buffData = new BuffRuneData();
                PointerDt skillParam = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed,
                    2.5f);

                // Called without effects, unlike the outside variants, which pass ForceShove and
                // SpeedDown.
                buffData.SetDamageBuff();

                RuneFxData skillFX = new RuneFxData("", "109011_1", "109019", 0);
                _dt = new RuneSkillData(_id, buffData, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f,
                    skillParam, skillFX);
                BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

                //添加 被动技能：进入关卡时触发
                SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
                PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(
                    ConditionType.Reborn, condition, _id);
                BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

                BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
            }

            /// <summary>
            /// Same flow as 200026's builder, differing only in the effect name read, the fixed sub
            /// id, and the movement and collider arguments.
            /// </summary>
            public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
            {
                _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon2FxName;

                var subSkillList = new List<SubSkillBase>();
                // InitBladeCount 0 gives an empty list; the division in the start angle is then
                // never evaluated.
                for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
                {
                    SubSkillBase subSkill = new SubSkillAround_Bullet(i);

                    SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                        (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    subSkill.SetSkillTarget(skillTarget);

                    // Every blade shares the sub id "2000271", unlike 200026, which appends the
                    // index.
                    subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

                    subSkillList.Add(subSkill);
                    List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
                    if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    {
                        //要先播放音效再出特效，否则因为子弹速度特别快音效会被瞬间打断（受击音效默认加载了一个800ms的淡入淡出）
                        triggerList.Add(new SkillTrigger_PlaySound(1, subSkill,
                            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                    }

                    triggerList.Add(new SkillTrigger_PlayFx(2, subSkill,
                        new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile,
                        _dt.RuneFxData.Position, false, 0f, _dt.FxScale));

                    // Passes -1 and 0 where 200026 passes 1 and -12; with InitBladeCount 2 the
                    // blades start at 0 and 180 degrees.
                    triggerList.Add(new SkillTrigger_PlayAround_FlyBulletAimTarget(3, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount,
                        -1, BodyBips.None, 0f, true));
                    // {12, 19, 20} is the array every inside variant hands to CheckCollider;
                    // outside ones use {12, 16, 19}.
                    triggerList.Add(new SkillTrigger_CheckCollider(4, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new int[] { 12, 19, 20 }));
                    //敌人受击 
                    triggerList.Add(new SkillTrigger_Hit(5, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify),
                        _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                    subSkill.SetTriggers(triggerList.ToArray());

                    subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill);
                }
                return subSkillList;
            }

            public override SkillMain GetSkillMain(string ownerId)
            {
                CharacterBaseCtrl skillOwner = RoomDataManager.instance.GetGamePlayer(ownerId);
                if (null != skillOwner)
                {
                    SkillMainAround_Bullet skillMain = new SkillMainAround_Bullet();
                    skillMain.Init(_dt.SkillId, GetFirstSkillBase(skillOwner));
                    // WponInside is the only difference from 200026's GetSkillMain, which sets
                    // WponOutside on the same SkillMain type.
                    skillMain.AroundSkilType = AroundSkillType.WponInside;
                    return skillMain;
                }

                return null;
            }
        }

        /// <summary>
        /// Outside variant that keeps 200026's shove and slow effects and Wpon1FxName but uses
        /// plain SubSkillAround sub-skills, the FlyCircle movement trigger and
        /// SkillMainAround_FlyCircle.
        /// </summary>
        public class Passive_200028 : SkillConfigWpon
        {
            public Passive_200028() : base()
            {

            }

            public override void InitConfig()
            {
                _id = "200028";

                BuffRuneData buffData = new BuffRuneData();
                PointerDt skillParam = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed,
                    4.5f);
                // Same two effects and values as 200026: ForceShove for 0.2 and SpeedDown for 0.3
                // at negated SpeedDownBuff.
                buffData.SetDamageBuff(new SkillEffect()
                {
                    buffProbability = 100f,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.ForceShove,
                    effectTime = 0.2f,
                    effectInterval = -1f,
                    damageType = DamageType.Fixed,
                    effectValue = 0,
                    FxName = "",
                    SuperpositionMax = 1
                }, new SkillEffect()
                {
                    buffProbability = 100f,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.SpeedDown,
                    effectTime = 0.3f,
                    effectInterval = 0.01f,
                    damageType = DamageType.Fixed,
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,
                    FxName = "",
                    SuperpositionMax = 1
                });
                RuneFxData skillFX = new RuneFxData("", "109011", "109019", 0);
                _dt = new RuneSkillData(_id, buffData, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f,
                    skillParam, skillFX);
                BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

                //添加 被动技能：进入关卡时触发
                SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
                PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(
                    ConditionType.Reborn, condition, _id);
                BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

                BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
            }

            /// <summary>
            /// Matches 200032's builder except that the movement trigger is FlyCircle instead of
            /// KnightSys.
            /// </summary>
            public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
            {
                _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;

                var subSkillList = new List<SubSkillBase>();
                for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
                {
                    SubSkillBase subSkill = new SubSkillAround( i);

                    SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                        (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    subSkill.SetSkillTarget(skillTarget);

                    // All blades share the sub id "2000281".
                    subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

                    subSkillList.Add(subSkill);
                    List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
                    if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    {
                        //要先播放音效再出特效，否则因为子弹速度特别快音效会被瞬间打断（受击音效默认加载了一个800ms的淡入淡出）
                        triggerList.Add(new SkillTrigger_PlaySound(1, subSkill,
                            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                    }

                    triggerList.Add(new SkillTrigger_PlayFx(2, subSkill,
                        new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile,
                        _dt.RuneFxData.Position, false, 0f, _dt.FxScale));

                    // FlyCircle receives the same 1 and -12 as the other outside variants; the
                    // start angle still comes from i * 360 / InitBladeCount.
                    triggerList.Add(new SkillTrigger_PlayAround_FlyCircle(3, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount,
                        1, BodyBips.None, -12, true));
                    triggerList.Add(new SkillTrigger_CheckCollider(4, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new int[] { 12, 16, 19 }));
                    //敌人受击 
                    triggerList.Add(new SkillTrigger_Hit(5, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify),
                        _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                    subSkill.SetTriggers(triggerList.ToArray());

                    subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill);
                }
                return subSkillList;
            }

            public override SkillMain GetSkillMain(string ownerId)
            {
                CharacterBaseCtrl skillOwner = RoomDataManager.instance.GetGamePlayer(ownerId);
                if (null != skillOwner)
                {
                    // SkillMainAround_FlyCircle pairs with the FlyCircle trigger; 200029 uses it
                    // too, marked WponInside.
                    SkillMainAround_FlyCircle skillMain = new SkillMainAround_FlyCircle();
                    skillMain.Init(_dt.SkillId, GetFirstSkillBase(skillOwner));
                    skillMain.AroundSkilType = AroundSkillType.WponOutside;
                    return skillMain;
                }

                return null;
            }
        }

        /// <summary>
        /// Inside FlyCircle variant: plain SubSkillAround sub-skills, Wpon2FxName, the 2.5 argument
        /// and SkillMainAround_FlyCircle marked WponInside.
        /// </summary>
        public class Passive_200029 : SkillConfigWpon
        {
            public Passive_200029() : base()
            {

            }

            public override void InitConfig()
            {
                _id = "200029";

                PointerDt skillParam = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed,
                    2.5f);

                RuneFxData skillFX = new RuneFxData("", "109011_1", "109019", 0);
                // null goes in where the other configs pass a BuffRuneData, and no SetDamageBuff
                // call is made for this id.
                _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f,
                    skillParam, skillFX);
                BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

                //添加 被动技能：进入关卡时触发
                SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
                PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(
                    ConditionType.Reborn, condition, _id);
                BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

                BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
            }

            /// <summary>
            /// Matches 200028's builder apart from Wpon2FxName, the -1 and 0 movement arguments and
            /// the {12, 19, 20} collider array.
            /// </summary>
            public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
            {
                // Reads Wpon2FxName, like the other inside variants, into the shared _dt before
                // the PlayFx triggers take it.
                _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon2FxName;

                var subSkillList = new List<SubSkillBase>();
                for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
                {
                    SubSkillBase subSkill = new SubSkillAround( i);

                    SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                        (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    subSkill.SetSkillTarget(skillTarget);

                    subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

                    subSkillList.Add(subSkill);
                    List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
                    if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    {
                        //要先播放音效再出特效，否则因为子弹速度特别快音效会被瞬间打断（受击音效默认加载了一个800ms的淡入淡出）
                        triggerList.Add(new SkillTrigger_PlaySound(1, subSkill,
                            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                    }

                    triggerList.Add(new SkillTrigger_PlayFx(2, subSkill,
                        new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile,
                        _dt.RuneFxData.Position, false, 0f, _dt.FxScale));

                    // Passes -1 and 0 like the other inside variants; with InitBladeCount 5 the
                    // start angles step by 72 degrees.
                    triggerList.Add(new SkillTrigger_PlayAround_FlyCircle(3, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.Speed, _dt.Distance,
                        i * 360f / MgrNewMain.instance.Params.InitBladeCount,
                        -1, BodyBips.None, 0f, true));
                    triggerList.Add(new SkillTrigger_CheckCollider(4, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new int[] { 12, 19, 20 }));
                    //敌人受击 
                    triggerList.Add(new SkillTrigger_Hit(5, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify),
                        _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                    subSkill.SetTriggers(triggerList.ToArray());

                    subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill);
                }
                return subSkillList;
            }

            public override SkillMain GetSkillMain(string ownerId)
            {
                CharacterBaseCtrl skillOwner = RoomDataManager.instance.GetGamePlayer(ownerId);
                if (null != skillOwner)
                {
                    SkillMainAround_FlyCircle skillMain = new SkillMainAround_FlyCircle();
                    skillMain.Init(_dt.SkillId, GetFirstSkillBase(skillOwner));
                    // Same SkillMain type as 200028, differing only in WponInside.
                    skillMain.AroundSkilType = AroundSkillType.WponInside;
                    return skillMain;
                }

                return null;
            }
        }


        /// <summary>
        /// Laser passive with no weapon-effect lookup: it extends SkillConfigBase_Abs instead of
        /// SkillConfigWpon, defines no GetSkillMain here, and its builder makes three sub-skills
        /// whatever InitBladeCount is.
        /// </summary>
        public class Passive_200030 : SkillConfigBase_Abs
        {
            public Passive_200030() : base()
            {

            }

            public override void InitConfig()
            {
                _id = "200030";

                // The BuffRuneData is created but never has SetDamageBuff called on it here.
                BuffRuneData buffData = new BuffRuneData();

                // PointerType.Fly with 12 and 0 replaces the SelfArea pointer and InitBladeSpeed
                // used by the orbiting configs; nothing in this class reads
                // MgrNewMain.instance.Params.
                PointerDt skillParam = new PointerDt(PointerType.Fly, 12, 0);
                //跟随自身 瞄准射线特效  命中特效
                RuneFxData skillFX = new RuneFxData("109044_1", "109044", "", 0);

                // HitCount is stored on the effect data and later handed to the Hit trigger, where
                // the orbiting configs hard-code 999 instead.
                skillFX.HitCount = 999;
                // Passes 0.1f in the slot where every other config here passes 1f.
                _dt = new RuneSkillData(_id, buffData, FunctionType.Damage, DamageType.AttackPercent, 0.1f, 0f,
                    skillParam, skillFX);
                // SearchType MinHp is set only for this config among those shown.
                _dt.SearchType = RuneSkillData.SearchEnemyType.MinHp;
                BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

                //添加 被动技能：进入关卡时触发
                SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
                PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(
                    ConditionType.Reborn, condition, _id);
                BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

                BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
            }

            /// <summary>
            /// Returns three sub-skills regardless of ctrl; ctrl is only passed on to Init.
            /// </summary>
            public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
            {
                var subSkillList = new List<SubSkillBase>();

                // The fixed count is 3; each sub-skill is a plain SubSkillBase, not an Around
                // type, and all share the sub id "2000301".
                for (int i = 0; i < 3; i++)
                {
                    SubSkillBase subSkill;
                    subSkill = new SubSkillBase();

                    SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                        (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    subSkill.SetSkillTarget(skillTarget);

                    subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

                    subSkillList.Add(subSkill);
                    List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
                    // As in the orbiting configs, the sound trigger exists only when FxSound is
                    // non-empty.
                    if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    {
                        triggerList.Add(new SkillTrigger_PlaySound(1, subSkill,
                            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                    }

                    // The laser trigger runs on the same FxDelay timer as the sound and takes
                    // _dt.Speed; no PlayFx or collider trigger is added.
                    triggerList.Add(new SkillTrigger_LaserHitEnemy(2, subSkill,
                        new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.Speed));

                    // With no collider trigger in this list, the Hit trigger takes id 3, listens
                    // to Notify directly and takes its hit count from RuneFxData.HitCount, set to
                    // 999 in InitConfig.
                    triggerList.Add(new SkillTrigger_Hit(3, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify),
                        _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(),
                        _dt.RuneFxData.HitSound));

                    subSkill.SetTriggers(triggerList.ToArray());

                    subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill);
                }
                return subSkillList;
            }
        }

        /// <summary>
        /// Outside variant using the KnightSys movement trigger with plain SubSkillAround
        /// sub-skills, Wpon1FxName, the shove and slow effects, and a SkillMainAround marked
        /// WponOutside.
        /// </summary>
        public class Passive_200032 : SkillConfigWpon
        {
            //护卫环绕
            public Passive_200032() : base()
            {

            }

            public override void InitConfig()
            {
                _id = "200032";

                BuffRuneData buffData = new BuffRuneData();
                PointerDt skillParam = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed,
                    4.5f);
                // Same ForceShove and SpeedDown pair as 200026 and 200028; each copy is separate,
                // so changing one does not change the others.
                buffData.SetDamageBuff(new SkillEffect()
                {
                    buffProbability = 100f,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.ForceShove,
                    effectTime = 0.2f,
                    effectInterval = -1f,
                    damageType = DamageType.Fixed,
                    effectValue = 0,
                    FxName = "",
                    SuperpositionMax = 1
                }, new SkillEffect()
                {
                    buffProbability = 100f,
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.SpeedDown,
                    effectTime = 0.3f,
                    effectInterval = 0.01f,
                    damageType = DamageType.Fixed,
                    effectValue = MgrNewMain.instance.Params.SpeedDownBuff * -1,
                    FxName = "",
                    SuperpositionMax = 1
                });
                RuneFxData skillFX = new RuneFxData("", "109011", "109019", 0);
                _dt = new RuneSkillData(_id, buffData, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f,
                    skillParam, skillFX);
                BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

                //添加 被动技能：进入关卡时触发
                SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
                PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(
                    ConditionType.Reborn, condition, _id);
                BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

                BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
            }

            /// <summary>
            /// Same shape as 200028's builder; only the movement trigger class differs.
            /// </summary>
            public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
            {
                // Outside variants read Wpon1FxName; the value overwrites Projectile on _dt on
                // every call.
                _dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon1FxName;

                var subSkillList = new List<SubSkillBase>();
                for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
                {
                    SubSkillBase subSkill;
                    subSkill = new SubSkillAround(i);

                    SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                        (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    subSkill.SetSkillTarget(skillTarget);

                    subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

                    subSkillList.Add(subSkill);

                    List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();

                    if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                    {
                        triggerList.Add(new SkillTrigger_PlaySound(1, subSkill,
                            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
                    }

                    triggerList.Add(new SkillTrigger_PlayFx(2, subSkill,
                        new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile,
                        _dt.RuneFxData.Position, false, 0f, _dt.FxScale));

                    // KnightSys gets the same 1 and -12 as the other outside variants; with
                    // InitBladeCount 6, i = 2 starts at 120 degrees.
                    triggerList.Add(new SkillTrigger_PlayAround_KnightSys(3, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount,
                        1, BodyBips.None, -12, true));
                    triggerList.Add(new SkillTrigger_CheckCollider(4, subSkill,
                        new SkillTriggerCondition_Broadcast(subSkill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new int[] { 12, 16, 19 }));
                    //敌人受击 
                    triggerList.Add(new SkillTrigger_Hit(5, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify),
                        _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));

                    subSkill.SetTriggers(triggerList.ToArray());

                    subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill);
                }
                return subSkillList;
            }

            public override SkillMain GetSkillMain(string ownerId)
            {
                CharacterBaseCtrl skillOwner = RoomDataManager.instance.GetGamePlayer(ownerId);
                if (null != skillOwner)
                {
                    SkillMainAround skillMain = new SkillMainAround();
                    skillMain.Init(_dt.SkillId, GetFirstSkillBase(skillOwner));
                    // Reuses SkillMainAround from 200025 but sets WponOutside after Init instead
                    // of WponInside in an initializer.
                    skillMain.AroundSkilType = AroundSkillType.WponOutside;
                    return skillMain;
                }

                // Null when the owner is not found, as in the other GetSkillMain overrides.
                return null;
            }
        }

}

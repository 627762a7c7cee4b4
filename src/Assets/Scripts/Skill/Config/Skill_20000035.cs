/*
 * Defines a three-volley projectile skill built from thirteen sub-skills. The first volley has
 * three copies, the second three and the third seven, each copy with its own SkillTarget offset.
 * Each volley fires on its own animation event, StartAttack1, StartAttack2 or StartAttack3. Within
 * each copy, the projectile effect spawns on that event, then the line flight, collider check and
 * hit all wait for broadcasts on that copy's Notify. Setup triggers such as aim and animation are
 * attached only to the k == 0 copy of the first volley, and one sound is attached to the k == 0
 * copy of each of the other two.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000035 : SkillConfigBase_Abs
{
    public const string ID = "20000035";
    public Skill_20000035() { }
    /// <summary>
    /// Returns all thirteen sub-skills in one flat list, in volley order: the three StartAttack1
    /// copies, then the three StartAttack2 copies, then the seven StartAttack3 copies.
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
        

        // A single fix counter is shared by all three loops, so trigger numbering continues across
        // sub-skills instead of restarting at 1 for each one.
        int fix = 1;
        for (int k = 0; k < 3; k++)
        {
            SubSkillBase firstSkillBase = new SubSkillBase();
            // The key joins the skill id, the volley number 1 and the copy index k, so each of the
            // thirteen sub-skills gets a different key.
            firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 1 + "_"+k);
            // With k from 0 to 2, the first SkillTarget argument becomes Vector3.up times -15, 0
            // and 15, placing the copies symmetrically around the middle one.
            SkillTarget skillTarget = new SkillTarget(Vector3.up * (k - 1) * 15, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
            firstSkillBase.SetSkillTarget(skillTarget);
            List<SkillTriggerBase> dics = new List<SkillTriggerBase>();
            // Holding, sound, animation and aim are attached only to this first copy, so they run
            // once per cast rather than once per projectile.
            if (k == 0)
            {
                dics.Add(new SkillTrigger_AttackMoveHolding(fix++, firstSkillBase, new SkillTriggerCondition_Time(0),true,true,true));
                dics.Add(new SkillTrigger_PlaySound(fix++,firstSkillBase,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
                dics.Add(new SkillTrigger_PlayAnimation(fix++,firstSkillBase,new SkillTriggerCondition_Time(0),_dt.RuneFxData.Animation));
                dics.Add(new SkillTrigger_AimTarget(fix++,firstSkillBase,new SkillTriggerCondition_Time(0), false, false));
            }
            // Every copy's effect waits for the same StartAttack1 event, so all three projectiles
            // of this volley spawn together.
            dics.Add(new SkillTrigger_PlayFx(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack1"),
            _dt.RuneFxData.Projectile,_dt.RuneFxData.Position,false,0f,_dt.RuneFxData.FxScale));
            // The flight uses FlyType.Line with the skill's Speed and Distance, so every copy
            // travels the same range along its own offset.
            dics.Add(new SkillTrigger_Fly(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0, true));
            // The collider trigger here is passed 0.1f as its final argument, where the
            // single-stage Golem configs pass 999f.
            dics.Add(new SkillTrigger_CheckCollider(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,
                new int[] { (int)SkillTriggerType.Mortal, (int)SkillTriggerType.Pvp, (int)SkillTriggerType.Virtual },
                (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.1f));
            dics.Add(new SkillTrigger_Hit(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                _dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            firstSkillBase.SetTriggers(dics.ToArray());
            firstSkillBase.SkillPerf = new SkillPerf_NextSkill(firstSkillBase);
            subSkillBases.Add(firstSkillBase);
        }
        // The second volley mirrors the first: three copies with the same -15, 0, 15 offsets,
        // keyed with volley number 2 and fired on StartAttack2.
        for (int k = 0; k < 3; k++)
        {
            SubSkillBase firstSkillBase = new SubSkillBase();
            firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 2 + "_"+k);
            SkillTarget skillTarget = new SkillTarget(Vector3.up * (k - 1) * 15, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
            firstSkillBase.SetSkillTarget(skillTarget);
            List<SkillTriggerBase> dics = new List<SkillTriggerBase>();
            // Only the first copy plays the sound, and it waits for StartAttack2 rather than a
            // time delay, so it lines up with this volley's launch.
            if (k == 0)
            {
                dics.Add(new SkillTrigger_PlaySound(fix++, firstSkillBase, new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack2"), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
            }
            dics.Add(new SkillTrigger_PlayFx(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack2"),
            _dt.RuneFxData.Projectile,_dt.RuneFxData.Position,false,0f,_dt.RuneFxData.FxScale));
            dics.Add(new SkillTrigger_Fly(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0, true));
            dics.Add(new SkillTrigger_CheckCollider(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,
                new int[] { (int)SkillTriggerType.Mortal, (int)SkillTriggerType.Pvp, (int)SkillTriggerType.Virtual },
                (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.1f));
            dics.Add(new SkillTrigger_Hit(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                _dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            firstSkillBase.SetTriggers(dics.ToArray());
            firstSkillBase.SkillPerf = new SkillPerf_NextSkill(firstSkillBase);
            subSkillBases.Add(firstSkillBase);
        }
        // The third volley has seven copies, and (k - 3) × 15 gives up-axis offsets of -45, -30,
        // -15, 0, 15, 30 and 45.
        for (int k = 0; k < 7; k++)
        {
            SubSkillBase firstSkillBase = new SubSkillBase();
            // Keys use volley number 3 and k from 0 to 6.
            firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 3 + "_" + k);
            SkillTarget skillTarget = new SkillTarget(Vector3.up * (k - 3) * 15, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
            firstSkillBase.SetSkillTarget(skillTarget);
            List<SkillTriggerBase> dics = new List<SkillTriggerBase>();
            // One sound per volley, on the first copy only, timed to StartAttack3.
            if (k == 0)
            {
                dics.Add(new SkillTrigger_PlaySound(fix++, firstSkillBase, new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack3"), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
            }
            dics.Add(new SkillTrigger_PlayFx(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack3"),
            _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false,0f, _dt.RuneFxData.FxScale));
            dics.Add(new SkillTrigger_Fly(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0, true));
            dics.Add(new SkillTrigger_CheckCollider(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,
                new int[] { (int)SkillTriggerType.Mortal, (int)SkillTriggerType.Pvp, (int)SkillTriggerType.Virtual },
                (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.1f));
            dics.Add(new SkillTrigger_Hit(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                _dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            firstSkillBase.SetTriggers(dics.ToArray());
            firstSkillBase.SkillPerf = new SkillPerf_NextSkill(firstSkillBase);
            subSkillBases.Add(firstSkillBase);
        }
        return subSkillBases;
    }

    public override void InitConfig()
    {
        _id = ID;
        // SelfArea pointer with the arguments 25 and 40. These are larger than the 2 and 6 used by
        // the Golem skills.
        var pointerDt = new PointerDt(PointerType.SelfArea, 25, 40);
        // The projectile is "109031" with hit effect "109031_hit", and the animation is "Shoot".
        var fxData = new RuneFxData("", "109031", "109031_hit", 0, 0, "Shoot", "0|0|0", 0, 1);
        fxData.HitCount = 999;
        // The fifth RuneSkillData argument is 3 here, where the other damage configs pass 1f.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 3, 6f, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);

    }
}

/*
 * Six active rune skills share one pattern. InitConfig fills _dt with pointer, effect and damage
 * data and registers it with ParseSkillTxt. GetFirstSkillBase then turns _dt into sub-skills whose
 * ordered triggers form a timeline of movement holds, aiming, sound, animation, effects, colliders
 * and hits. Time conditions arm a trigger after a delay, AnimaFinish waits for a named animation
 * event such as "StartAttack", and Broadcast conditions wait on the sub-skill's Notify.
 * Skill_20000019 summons instead of hitting, and Skill_20000024 returns six sub-skills with rising
 * start parameters. For each skill, InitConfig must run before GetFirstSkillBase.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Summon skill: it holds the caster, plays a sound after the configured delay, then summons using
/// ids taken from the caster's monster data.
/// </summary>
public class Skill_20000019 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "20000019";
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        SkillBase.SetSkillTarget(skillTarget);

        int index = 1;
        // The summon trigger uses a plain SkillTriggerConditionBase rather than a time or
        // broadcast condition. Its ids come from GetSummonParam with the caster's
        // ppData.MonsterId, followed by 0.5f, the Arcs shot type and 30.
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
			new  SkillTrigger_PlaySound( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( _dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D),
            new SkillTrigger_Summon( index ++,SkillBase,new SkillTrigger.SkillTriggerConditionBase(),GetSummonParam(ctrl.ppData.MonsterId),0.5f, SkillTrigger_Summon.ShotType.Arcs,30)
        });
        SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
        firstList.Add(SkillBase);
        return firstList;
    }
    /// <summary>
    /// Looks the id up in the RefMonsterList table and parses that monster's Extend string into
    /// ints, using '|' as the separator. It returns null when the id has no entry, and that null is
    /// what GetFirstSkillBase passes on to SkillTrigger_Summon.
    /// </summary>
    public int[] GetSummonParam(int parentId)
    {
        var monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (monsterData != null)
        {
            return ValueParseTool.ToInts(monsterData.Extend, '|');
        }
        return null;
    }
    public override void InitConfig()
    {
        _id = Skill_20000019.ID;
        var buff = new BuffRuneData();
        // This is the function buff: a SpeedDown on the attacker (Atker) with effectTime 1,
        // effectValue -1 and probability 100, stacking at most once.
        buff.SetFunctionBuff(new SkillEffect[] {
         new SkillEffect()
         {
             // string.Format joins _id and 5, giving the effect id "20000019_5".
             skillId = string.Format("{0}_{1}", _id, 5),
             buffTarget = SkillEffect.BuffTargetType.Atker,
             effectType = SkillEffectType.SpeedDown,
             effectInterval = -1,
             effectTime = 1,
             effectValue = -1,
             buffProbability = 100,
             FxName = string.Empty,
             SuperpositionMax=1
         }});
        var pointer = new PointerDt(PointerType.Appoint, 2f, 100);
        var fx = new RuneFxData("Jump_001", "", "", 0f, 0, "2", "0|0|0", 0, 1);
        _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.AttackPercent, 1, 5, pointer, fx);
        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}

/// <summary>
/// Ranged area attack. It plays the start animation and aims, plays "Skill1" at 1.1 s, and shows a
/// warning marker at 0.3 s. The projectile effect appears once the animation signals "StartAttack".
/// </summary>
public class Skill_20000020 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "20000020";
    public Skill_20000020() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        SkillBase.SetSkillTarget(skillTarget);

        int index = 1;
        // The first six triggers use index++ and get the numbers 1 to 6. The last three use index
        // = index + 1, which passes the already-raised value, so they get 8, 9 and 10.
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
			new  SkillTrigger_PlaySound( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( _dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),_dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0),true,false,0f,true),
            new SkillTrigger_PlayAnimation( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 1.1f),"Skill1"),
            new SkillTrigger_PlayFxAtAtkPos( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0.3f),"AttackWarning1",0.8f,Vector3.up*0.25f,true,true,Vector3.one,false),
            new SkillTrigger_PlayFx( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_AnimaFinish(SkillBase.Ctrl, "StartAttack"),_dt.RuneFxData.Projectile,_dt.RuneFxData.Position,true,1f,_dt.RuneFxData.FxScale,0f,true), 
            new SkillTrigger_CheckCollider( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[3]{12,19,20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget,999f,0f,false),
            new SkillTrigger.SkillTrigger_Hit( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast( SkillBase.Notify),_dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound,BodyBips.BodyEffectRoot)
        });
        SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
        firstList.Add(SkillBase);
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Skill_20000020.ID;
        var pointer = new PointerDt(PointerType.SelfArea, 2f, 15);
        var fx = new RuneFxData("", "yujing", "", 0f, 0, "Skill1_Start", "0|-0.8|0", 0, 2);
        fx.HitCount = 999;
        // No buff data is passed (null), and the function type is Damage. This differs from
        // Skill_20000019, which builds a function buff.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1, 5, pointer, fx);
        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
/// <summary>
/// Like Skill_20000020 but without the warning marker and the second animation. The projectile
/// effect gets 3f, and a second AttackMoveHolding is armed on the same "StartAttack" event.
/// </summary>
public class Skill_20000021 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "20000021";
    public Skill_20000021() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        SkillBase.SetSkillTarget(skillTarget);

        int index = 1;
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
			new  SkillTrigger_PlaySound( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( _dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),_dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0),true,false,0f,true),
            new SkillTrigger_PlayFx( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_AnimaFinish(SkillBase.Ctrl, "StartAttack"),_dt.RuneFxData.Projectile,_dt.RuneFxData.Position,true,3f,_dt.RuneFxData.FxScale,0f,true),
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_AnimaFinish(SkillBase.Ctrl, "StartAttack"),false,true,true),
            new SkillTrigger_CheckCollider( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[3]{12,19,20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget,999f,0f,false),
            new SkillTrigger.SkillTrigger_Hit( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast( SkillBase.Notify),_dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound,BodyBips.BodyEffectRoot)
        });
        SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
        firstList.Add(SkillBase);
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Skill_20000021.ID;
        var pointer = new PointerDt(PointerType.SelfArea, 2f, 15);
        // HitCount is set to 999 on fx before fx is handed to RuneSkillData.
        var fx = new RuneFxData("", "Orc_skill02", "", 0f, 0, "Skill2_Start", "0|0|0", 0, 1);
        fx.HitCount = 999;
        // Same shape as Skill_20000020's data, but 10 is passed where Skill_20000020 passes 5.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1, 10, pointer, fx);
        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
/// <summary>
/// Flying projectile. The effect spawns on "StartAttack" with its follow flag false, the hold
/// changes again on "EndAttack", and a reflecting flight carries the projectile.
/// </summary>
public class Skill_20000022 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "20000022";
    public Skill_20000022() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        SkillBase.SetSkillTarget(skillTarget);

        int index = 1;
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
            new SkillTrigger_AimTarget(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0),true,false,0f,true),
			new  SkillTrigger_PlaySound( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( _dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),_dt.RuneFxData.Animation),
            new SkillTrigger_PlayFx( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_AnimaFinish(SkillBase.Ctrl, "StartAttack"),_dt.RuneFxData.Projectile,_dt.RuneFxData.Position,false,0,_dt.RuneFxData.FxScale,0,true),
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_AnimaFinish(SkillBase.Ctrl, "EndAttack"),false,false,true),
            new SkillTrigger_Fly( index = index+1, SkillBase, new  SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify),FlyType.Reflect,new FlyAction.FlyParam_Reflect(_dt.Speed,_dt.Distance,3,-1),0f,true,false),
            new SkillTrigger_CheckCollider( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify),SkillCollider.OnTriggerType.Enter,new int[3]{12,19,20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget,999f,0f,false),
            new SkillTrigger.SkillTrigger_Hit( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast( SkillBase.Notify),_dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound,BodyBips.BodyEffectRoot)
        });
        SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
        firstList.Add(SkillBase);
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Skill_20000022.ID;
        var pointer = new PointerDt(PointerType.Fly, 20, 30);
        // Unlike the area skills, HitCount is not forced to 999 here. It keeps whatever RuneFxData
        // sets.
        var fx = new RuneFxData("", "EvilMage_Skill3", "EvilMage_Skill3_hit", 0f, 0, "Skill1", "0|0|0", 0, 1);
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1, 4, pointer, fx);

        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
/// <summary>
/// Teleport strike. It shows an effect at the attack position and switches the caster off, flashes
/// to a position, plays two arrival effects, then switches the caster back on and attacks.
/// </summary>
public class Skill_20000023 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "20000023";
    public Skill_20000023() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        SkillBase.SetSkillTarget(skillTarget);
        var layer = ctrl.gameObject.layer;
        int index = 1;
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),true,true,true ),
            new SkillTrigger_AimTarget(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0),true,false,0f,true),
			new  SkillTrigger_PlaySound( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( _dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayFxAtAtkPos( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0f),"EvilMage_show1",1.5f,Vector3.zero,true,false,Vector3.one,false),
            new SkillTrigger_ActiveSelf(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0.5f),false,12,true),
            new SkillTrigger_FlashToPosition(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0.6f),false,true,Vector3.zero),
            new SkillTrigger_PlayFxAtAtkPos( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0.7f),"EvilMage_ring",1.5f,Vector3.zero,true,true,Vector3.one,false),
            new SkillTrigger_PlayFxAtAtkPos( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0.7f),"EvilMage_show2",1.5f,Vector3.zero,true,true,Vector3.one,false),
            new SkillTrigger_ActiveSelf(index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(1.1f),true,12,true),
            
            new SkillTrigger_PlayAnimation( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 1.1f),_dt.RuneFxData.Animation),
            new SkillTrigger_PlayFx( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_AnimaFinish(SkillBase.Ctrl, "StartAttack"),_dt.RuneFxData.Projectile,_dt.RuneFxData.Position,true,0.6f,_dt.RuneFxData.FxScale,0,true),
            new SkillTrigger_CheckCollider( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[3]{12,19,20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget,999f,0f,false),
            new SkillTrigger.SkillTrigger_Hit( index = index+1,SkillBase,new SkillTrigger.SkillTriggerCondition_Broadcast( SkillBase.Notify),_dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound,BodyBips.BodyEffectRoot)
        });
        SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
        firstList.Add(SkillBase);
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Skill_20000023.ID;
        var pointer = new PointerDt(PointerType.SelfArea, 2f, 50);
        var fx = new RuneFxData("", "EvilMage_Skill2", "", 0f, 0, "Skill2", "0|0|0", 0, 1);
        fx.HitCount = 999;
        // The damage settings match the other area skills, with 8 in the slot where Skill_20000020
        // passes 5.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1, 8, pointer, fx);

        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
/// <summary>
/// Barrage skill. It builds six sub-skills, and each drops a projectile (FlyType.DropDown) at a
/// random offset from the aimed point. Each sub-skill gets a start parameter 0.5 higher than the
/// one before.
/// </summary>
public class Skill_20000024 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "20000024";
    public Skill_20000024() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        int allCount = 6;
        // index is declared outside the loop, so trigger numbers keep rising across all six
        // sub-skills instead of restarting at 1.
        int index = 1;
        for (int i = 0; i < allCount; i++)
        {
            SubSkillBase SkillBase = new SubSkillBase();            
            // Each sub-skill's key is _dt.SkillId followed by the loop digit, 0 to 5.
            SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
            SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            SkillBase.SetSkillTarget(skillTarget);
            var layer = ctrl.gameObject.layer;
            List<SkillTrigger.SkillTriggerBase> l = new List<SkillTrigger.SkillTriggerBase>();
            // Only the first sub-skill plays the sound and the start animation, with a hold whose
            // last flag is false. Only the last one (i == 5) adds a hold whose last flag is true.
            // The four in between add no hold.
            if (i == 0)
            {
                l.Add(
                new SkillTrigger_AttackMoveHolding(index++, SkillBase, new SkillTrigger.SkillTriggerCondition_Time(0), true, true, false));
                 l.Add(
                new  SkillTrigger_PlaySound( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( _dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1f,MgrMusic.SoundType.Sound3D));
            l.Add(new SkillTrigger_PlayAnimation(index++, SkillBase, new SkillTrigger.SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation));
             }
            else if(i==allCount-1)
                 l.Add(
                new SkillTrigger_AttackMoveHolding(index++, SkillBase, new SkillTrigger.SkillTriggerCondition_Time(0), true, true, true));
             // Offsets are drawn again for each sub-skill and used twice, once for the warning
             // circle and once for the projectile, so both land on the same spot. For example,
             // randomX 1.5 and randomZ -2 give Vector3(1.5, 1, -2) and the string "1.5|1|-2".
             var randomX=RandomTool.Range(-3f,3f);
            var randomZ=RandomTool.Range(-3f,3f);
            l.Add(new SkillTrigger_AimTarget(index++, SkillBase, new SkillTrigger.SkillTriggerCondition_Time(0), true, true,0f, true));
            // The warning circle is scaled to (4, 1, 4) and appears at 0.5 s, the same moment the
            // projectile effect below spawns.
            l.Add(
            new SkillTrigger_PlayFxAtAimPos(index++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time(0.5f),"CircleAtkWarnning",1,new Vector3(randomX,1,randomZ),true,false,new Vector3(4,1,4)));
          
            l.Add(new SkillTrigger_PlayFxAtTargetIdPos(index = index + 1, SkillBase, new SkillTrigger.SkillTriggerCondition_Time(0.5f), _dt.RuneFxData.Projectile, randomX+"|1|"+randomZ, false, 0, _dt.RuneFxData.FxScale, 0, true));
            // The DropDown flight uses _dt.Speed and _dt.Distance. The collider after it adds
            // layer 18 to the usual 12, 19 and 20. Hit_Ground is used instead of Hit and takes no
            // body bip.
            l.Add( new SkillTrigger_Fly(index = index + 1, SkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify), FlyType.DropDown, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0f, true, false));
            l.Add( new SkillTrigger_CheckCollider(index = index + 1, SkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[4] { 12, 19, 20, 18}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999f, 0f, false));
            l.Add( new SkillTrigger.SkillTrigger_Hit_Ground(index = index + 1, SkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(SkillBase.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            SkillBase.SetTriggers(l.ToArray());
            SkillBase.SkillPerf = new SkillPerf_NextSkill(SkillBase);
            // The start parameter is i times 0.5, giving 0, 0.5, 1.0, 1.5, 2.0 and 2.5 for the six
            // sub-skills.
            SkillBase.SetStartParam((i)*0.5f);
            firstList.Add(SkillBase);
        }
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Skill_20000024.ID;
        var pointer = new PointerDt(PointerType.Fly, 30, 60);
        var fx = new RuneFxData("", "EvilMage_Skill1", "EvilMage_Skill1_1", 0f, 0, "Skill3", "0|0|0", 0, 1);
        fx.HitCount = 999;
        // HitCount is 999, and 10 sits in the same slot as in Skill_20000021.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1, 10, pointer, fx);
        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}

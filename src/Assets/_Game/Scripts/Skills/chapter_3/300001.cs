/*
 * Defines passive skill 300001 and registers it. InitConfig builds its fixed data and adds it to
 * ParseSkillTxt's rune table, config list and passive index under a kill-by-player condition.
 * GetFirstSkillBase builds one sub-skill with no use limits whose triggers keep attack-move
 * active, play a sound and an effect after the configured delay, and split the monster on a notify
 * broadcast using that monster's split parameters.
 */
using System.Collections.Generic;
using SkillTrigger;

//无畏: 普通护盾基础技能,作为被动技能
public class Passive_300001 : SkillConfigBase_Abs
{
    public const string ID = "300001";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var tmp = new List<SubSkillBase>();
        var sub1 = new SubSkillBase();
        sub1.Init(ctrl, _dt.SkillId, _dt.SkillId + "_" + 1);
        sub1.SetUseLimits(SubSkillBase.UseLimits.None);
        sub1.SetSkillTarget(new SkillTarget(UnityEngine.Vector3.zero, UnityEngine.Vector3.zero, 0 + "", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false));
        // Serial numbers count up from 1 in the order the triggers are listed, so inserting a
        // trigger renumbers the ones after it.
        int serialNo = 1;
        sub1.SetTriggers(
            //攻击时移动有效
            new SkillTrigger_AttackMoveHolding(serialNo++, sub1,
                new SkillTriggerCondition_Time(0), true, true, true),
            //播放声音(已测试)
            new SkillTrigger_PlaySound(serialNo++,sub1,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound,1, MgrMusic.SoundType.Sound3D),
            //播放可移动特效
            new SkillTrigger_PlayFx(serialNo++,sub1,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay)
                ,_dt.RuneFxData.Cast,_dt.RuneFxData.Position,false,0,_dt.FxScale,0,true),
            //无敌分裂
            new SkillTrigger_Division(serialNo++, sub1, new SkillTriggerCondition_Broadcast(sub1.Notify),
                GetDivisionParam(ctrl.ppData.MonsterId), 4)
        );

        sub1.SkillPerf = new SkillPerfBase(sub1);
        tmp.Add(sub1);
        return tmp;
    }

    // 1.分裂怪物Id
    // 2.最多分裂次数
    // 3.分裂技能
    // 4.分裂怪物被动技能
    public int[] GetDivisionParam(int parentId)
    {
        // Returns the monster's Extend field split on '|' into ints, or null if the id is unknown.
        var refPd = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (refPd != null)
        {
            return ValueParseTool.ToInts(refPd.Extend, '|');
        }

        return null;
    }

    public override void InitConfig()
    {
        _id = ID;
        var runeBf = new BuffRuneData();
        var cd = new PointerDt(PointerType.SelfArea, 400, 0.5f);
        var fx = new RuneFxData("Skeleton_skill1", "", "",
            0.5f, 0, "", "0|0|0", (int)SkillTargetEnum.SelfOutCenter, 1);
        // _dt must be set here before GetFirstSkillBase reads RuneFxData and FxScale from it.
        _dt = new RuneSkillData(_id, runeBf, FunctionType.Function, DamageType.Fixed, 0, 0, cd, fx);

        //被动技能类:
        //1.配置表
        BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        //2.技能类
        BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        //3.被动技能Id索引
        BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic
            .Add(_id, new PassiveSkillConfig.PassiveConfigItem(ConditionType.BeKillByPlayer,
                new SkillTriggerConditionBase(), _id, true));
    }
}

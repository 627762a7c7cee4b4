/*
 * Builds a summon skill. When the sub-skills are built, it picks one monster id out of 53, 54, 55
 * and 56. The single sub-skill plays the animation, aims, summons that monster on the
 * "StartAttack" event and plays an effect. GetSkillMain wraps the sub-skills in a
 * SkillMain_Summon. If the owner already has an active summon skill with this ID, which
 * GetSummonSkill finds, its live lists are carried over and the old one is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000051 : SkillConfigBase_Abs
{
    public const string ID = "20000051";
    public Skill_20000051() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        // The monster is chosen here, when the list is built, and not when the summon trigger
        // fires, so every later summon from this list uses the same id.
        int monsterId = ctrl.ppData.MonsterId;
        var skillSummon = GetSummonSkill(ctrl);
        // If a summon skill is already active, it makes the choice through GetRandomMonsterdID.
        // Otherwise the id string is parsed here and an entry is picked directly.
        if(skillSummon != null)
        {
            monsterId = skillSummon.GetRandomMonsterdID("53|54|55|56");
        }
        else
        {
            MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(ctrl.ppData.MonsterId);
            var monsters = ValueParseTool.ToInts("53|54|55|56", '|');
            // The int overload of Random.Range excludes its upper bound. With four ids the index
            // is 0 to 3, and each id is equally likely.
            monsterId = monsters[UnityEngine.Random.Range(0, monsters.Length)];
        }
        List<SubSkillBase> _list_SubSkillBase = new List<SubSkillBase>();
        var mainSSB = new SubSkillBase();
        mainSSB.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        mainSSB.SetSkillTarget(skillTarget);
        var triggerIndex = 1;
        mainSSB.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), true, true),
            new SkillTrigger_PlayAnimation(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), "EndAttack", true),
            new SkillTrigger_AimTarget(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), true),

            new SkillTrigger_Summon4Boss(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "StartAttack"), monsterId),
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), "KingMan_attack2", 2.5f, Vector3.zero, true),
        });
        mainSSB.SkillPerf = new SkillPerf_NextSkill(mainSSB);
        _list_SubSkillBase.Add(mainSSB);
        return _list_SubSkillBase;
    }
    public override void InitConfig()
    {
        this._id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        buffRuneData.SetFunctionBuff(new SkillEffect[]{new SkillEffect
            {
                skillId = _id + "_" + (int)23,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.ImmuneDeBuff,
                effectInterval = -1, effectTime = -1, buffProbability = 100, FxName = string.Empty, SuperpositionMax = 1,
            }});
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10, 100);
        RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "raise_dead", "0|0|0");
        this._dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 10, pointerDt, fxData);
        // Unlike the sibling configs, this one does not set IgnoreInitCd.
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
    /// <summary>
    /// Returns null when no player matches ownerId. The live lists are read from the existing
    /// summon skill before its Clear call. A new SkillMain_Summon is then initialised with a
    /// freshly built sub-skill list and those lists, and its listeners are added. GetFirstSkillBase
    /// runs after Clear and looks the summon skill up again, so which branch picks the monster
    /// depends on what ActiveSkills still holds at that moment.
    /// </summary>
    public override SkillMain GetSkillMain(string ownerId)
    {
        var ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
        if (ctrl != null)
        {
            List<string> liveList = new List<string>();
            List<string> livePlayerIdList = new List<string>();
            var skillSummon = GetSummonSkill(ctrl);
            if(skillSummon != null)
            {
                liveList = skillSummon.liveList;
                livePlayerIdList = skillSummon.livePlayerIdList;
                skillSummon.Clear();
            }
            var stc = new SkillMain_Summon();
            stc.SummonInit(ctrl, _dt.SkillId, GetFirstSkillBase(ctrl), liveList, livePlayerIdList);
            stc.AddListener();
            return stc;
        }
        return null;
    }
    /// <summary>
    /// Scans the active skills in order and returns the first one whose rune data id equals ID and
    /// whose SkillMain is set. The explicit cast throws InvalidCastException if that SkillMain is
    /// not a SkillMain_Summon. It returns null when nothing matches, including when the list is
    /// empty.
    /// </summary>
    public SkillMain_Summon GetSummonSkill(CharacterBaseCtrl _ctrl)
    {
        for (int i = 0; i < _ctrl.SkillComponent.ActiveSkills.Count; i++)
        {
            if (_ctrl.SkillComponent.ActiveSkills[i].RuneskillData.SkillId == ID && _ctrl.SkillComponent.ActiveSkills[i].SkillMain != null)
            {
                return (SkillMain_Summon)_ctrl.SkillComponent.ActiveSkills[i].SkillMain;
            }
        }
        return null;
    }
}

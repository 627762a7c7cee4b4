/*
 * Spawns a ghost character at the caster and removes it after a set time. Start fills a
 * MonsterData with the caster's attack, the configured skills, AI IDs and death effect and a fixed
 * model name. It creates the ghost half a unit above the caster with the caster's rotation and
 * gives it an Invincible buff lasting _destroyTime. Action calls End once _destroyTime passes,
 * unless it is -1. End removes the invincibility and applies lethal damage to the ghost before
 * broadcasting Skill_TriggerCheckEnd with true.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 召唤巨木假人
/// </summary>
public class SkillTrigger_CreateGhost : SkillTrigger.SkillTriggerBase
{
    private int _side;
    private string _skills;
    private string _aiIds;
    private float _destroyTime;
    private float _time;
    private string _deadFx;
    private CharacterBaseCtrl _ctrl;
    public SkillTrigger_CreateGhost(int index, SubSkillBase subSkillBase,
        SkillTrigger.SkillTriggerConditionBase condition,
        int side, string skills, string aiIds, string deadFx, float destroyTime) : base(index, subSkillBase, condition)
    {
        _side = side;
        _aiIds = aiIds;
        _skills = skills;
        _destroyTime = destroyTime;
        _deadFx = deadFx;
    }


    public override void Start()
    {
        base.Start();

        MonsterData monsterData1 = new MonsterData();
        monsterData1.Attack = SubSkill.Ctrl.ppData.Attack;
        monsterData1.Skills = _skills;
        monsterData1.AIIds = _aiIds;
        monsterData1.Model = "xiongmao_ghost";
        monsterData1.DeadFx = _deadFx;
        _ctrl = RoomDataManager.instance.CreateGhost(_side, monsterData1, _subSkill.Ctrl.SelfTrans.position + Vector3.up * 0.5f, _subSkill.Ctrl.SelfTrans.rotation.eulerAngles);
        SkillEffect skillEffect = new SkillEffect
        {
            buffProbability = 100,
            effectType = SkillEffectType.Invincible,
            effectInterval = -1,
            effectTime = _destroyTime,
            SuperpositionMax = 1
        };

        _ctrl.SkillEffectSelfCheck(new List<SkillEffect>() { skillEffect });

    }
    public override void Action()
    {
        base.Action();
        _time += UnityEngine.Time.deltaTime;
        // With -1 the timer never fires and the ghost stays until End is called from elsewhere.
        if (_destroyTime != -1 && _time >= _destroyTime)
        {
            End();
            return;
        }
    }

    public override void End()
    {
        // End dereferences _ctrl, so it must only run after Start has created the ghost.
        _ctrl.BuffManager.RemoveBuffByType(SkillEffectType.Invincible);
        _ctrl.OnDamage(9999999, "", null, 0, null, 0);
        base.End();
        _subSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, true);

    }
}

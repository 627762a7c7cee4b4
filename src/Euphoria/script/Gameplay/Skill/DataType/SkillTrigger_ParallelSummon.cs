/*
 * Summons every monster in a list at once around the caster's shoot point and then ends. Start
 * stops the caster and calls SummonAction, which runs TrySummon for each index. Action then ends
 * the trigger once _count has reached the list length. End switches the model back to skill
 * animation 0 and broadcasts the attack interrupt.
 */
using System;
using UnityEngine;

public class SkillTrigger_ParallelSummon : SkillTrigger.SkillTriggerBase
{
    /// <summary>
    /// 被召唤的列表
    /// </summary>
    private int[] summoned;
    /// <summary>
    /// 召唤物召唤拥有者
    /// </summary>
    private PlayerCtrl ctrl;

    /// <summary>
    /// 召唤的数量
    /// </summary>
    private int _count;
    /// <summary>
    /// 召唤间隔时间 秒
    /// </summary>
    private float _interval;
    /// <summary>
    /// 记录间隔时间
    /// </summary>
    private float _time;
    /// <summary>
    /// 每次召唤后的位置偏移
    /// </summary>
    private Vector3 _offset;
    public SkillTrigger_ParallelSummon(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, int[] summoned, float interval,Vector3 offset) :
        base(index, subSkillBase, condition)
    {
        this.summoned = summoned;
        _interval = interval;
        _offset = offset;
    }

    public override void Start()
    {
        base.Start();
        _count = 0;
        ctrl = SubSkill.Ctrl as PlayerCtrl;
        ctrl.MoveComponent.Stop();
        SummonAction();
    }

    public override void Action()
    {
        base.Action();
        // SummonAction leaves _count equal to summoned.Length, so while _time is zero or less this
        // branch ends the trigger.
        if (_time <= 0)
        {
            if(_count>= summoned.Length)
            {
                End();
                return;
            }
            _time = _interval;
            ctrl.modelEntity.PlaySkill(1);
            return;
        }
        else
        {
            _interval -= Time.deltaTime;
        }
    }

    private void TrySummon(Vector3 forward, int index)
    {
        if (index >= summoned.Length)
        {
            return;
        }

        // A null lookup skips this index without spawning anything.
        var summon = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(summoned[index]);
        if (summon != null)
        {
            // Even indices spawn at the offset in the shoot point's local space and odd indices at
            // its mirror image. With offset (1,0,0), index 0 lands at local (1,0,0) and index 1 at
            // (-1,0,0).
            Vector3 spawnPos = _subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.TransformPoint(forward * (index % 2 == 0 ? 1 : -1));

            var ray = new Ray(spawnPos, _subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.forward);
            // If something in the mask lies within one summon radius ahead, the spawn point is
            // pulled back to one radius before the hit point.
            if (Physics.Raycast(ray, out var hit, summon.Radius, 65536))
            {
                spawnPos = hit.point - _subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.forward * summon.Radius;
            }

            var entity = RoomDataManager.instance.CreateMonster(summon, spawnPos, _subSkill.Ctrl.SelfTrans.eulerAngles, 0);

            var addition = new BufferAddition();
            addition.PlayerSpeedPer = 2;
            entity.TotalAddition.AddProperty(addition);
            // The closure holds this exact addition object, so the timer removes the speed boost
            // added here and no other.
            TimerSystem.Inst.AddModeTimer(100, () => { entity.TotalAddition.RemoveProperty(addition); });
        }
    }

    public override void End()
    {
        base.End();
        ctrl.modelEntity.PlaySkill(0);
        SubSkill.Notify.broadcast<bool>(BEnum.GameEvent.CommonAttackInterrupt, false);
    }

    /// <summary>
    /// 构建召唤物行动
    /// </summary>
    private void SummonAction()
    {
        _count = 0;
        while(_count < summoned.Length)
        {
            TrySummon(_offset, _count);
            _count += 1;
        }
    }
}

/*
 * Runs a monster-summoning skill. Start stops the caster, faces the target, stores a summon mode
 * and subscribes to animation events. Action replays the action animation once per interval until
 * every entry in summoned has been used, then ends. Each "Summon" animation event spawns either
 * the whole fan (Arcs) or the next monster. The mode is stored through SkillTriggerManager under
 * an owner and sub-skill key, so Sequence's rotation carries over between casts.
 */
using System;
using SkillTrigger;
using UnityEngine;


public class SkillTrigger_Summon : SkillTriggerBase
{
    //召唤顺序，1->2->3->1
    private int triggerData
    {
        // Reads and writes go to the shared store under triggerKey, not to a field of this
        // instance.
        get { return SkillTriggerManager.Instance.GetTriggerData<int>(this.triggerKey); }
        set { SkillTriggerManager.Instance.SetTriggerData(this.triggerKey, value); }
    }
    
    /// <summary>
    /// The numeric values are what gets stored as the mode. Sequence itself (0) is never stored. It
    /// cycles the stored value through 1, 2, 3, which are Arcs, Straight and MultTrack.
    /// </summary>
    public enum ShotType
    {
        Sequence,//依次召唤
        Arcs,  //扇形
        Straight,//直线 //相当于等于召唤长度/数量 m   X数量
        MultTrack,//逐个召唤
        Parallel,//平行     //相当于等于召唤长度 m
    }
    private string triggerKey = string.Empty;
    /// <summary>
    /// Monster table ids, one per summon. Its length bounds both the fan size and how many action
    /// animations are played.
    /// </summary>
    private int[] summoned;

    /// <summary>
    /// Configured seconds between action animations. _interval is the running countdown.
    /// </summary>
    private float interval;

    private ShotType shotType;
    private PlayerCtrl ctrl;
    public const string EventName = "Summon";

    private float _summonAngle;
    private int _count;
    private float _interval;
    public SkillTrigger_Summon(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition, int[] summoned, float interval, ShotType type,float summonAngle) : base(index, subSkillBase, condition)
    {
        this.summoned = summoned;
        this.interval = interval;
        this.shotType = type;
        _summonAngle = summonAngle;
        this.triggerKey = string.Concat(_subSkill.Ctrl.OwnerID, _subSkill.SubSkillId, wh);
    }


    public override void Start()
    {
        base.Start();
        _count = 0;
        ctrl = _subSkill.Ctrl as PlayerCtrl;
        // Movement is stopped before facing the target so the turn is not overridden by motion.
        ctrl.MoveComponent.Stop();
        FaceToTarget();
        
        if (shotType == ShotType.Sequence)
        {
            // Example: a stored 3 becomes 4 and wraps to 1 (Arcs). A fresh key holding 0 gives 1
            // on the first cast.
            triggerData++;

            if (triggerData > 3)
                triggerData = 1;
        }
        else
        {
            triggerData = (int)shotType;
        }
        // The subscription is released in End. Summons happen only when the animation raises the
        // event.
        ctrl.Notify.add<string>((ushort)NotifyIdDefine.AnimEvent, OnAnimEvent);
    }

    public override void Action()
    {
        base.Action();
        // _interval starts at zero, so the first Action plays the action animation at once.
        if (_interval <= 0)
        {
            // _count is advanced by SummonAction. Arcs sets it to the full length in one event, so
            // the trigger ends at the next interval.
            if (_count >= summoned.Length)
            {
                End();
                return;
            }
            _interval = interval;
            _subSkill.Ctrl.modelEntity.PlaySkill((int) SkillCtrl.SkillAnim.Action);
            return;
        }
        _interval -= Time.deltaTime;
        // In MultTrack mode the caster keeps tracking the target between shots.
        if (triggerData == (int) ShotType.MultTrack)
            FaceToTarget();
    }

    private void FaceToTarget()
    {
        var target = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
        if (target != null)
        {
            // Zeroing y flattens the direction so the caster only turns about the vertical axis.
            // If the target is not found, the rotation is unchanged.
            var dis = target.transform.position - ctrl.transform.position;
            dis.y = 0;
            ctrl.SelfRotation = Quaternion.LookRotation(dis.normalized);
        }
    }
    
    /// <summary>
    /// 召唤怪物
    /// </summary>
    /// <param name="centerPos"></param>
    /// <param name="index"></param>
    private void TrySummon(Vector3 centerPos, Vector3 forward, int index)
    {
        // This guard stops an extra animation event from indexing past the list.
        if (index >= summoned.Length)
            return;
        MonsterData md = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(this.summoned[index]);
        if (md != null)
        {
            // Only the yaw (forward.y) of the passed euler angles is used to build the direction.
            Vector3 dir = Quaternion.AngleAxis(forward.y, Vector3.up) * Vector3.forward;
            // The monster is placed so its radius just touches the caster's model radius.
            Vector3 pos = centerPos + dir * (md.Radius + ctrl.ppData.ModelRadius);
            RaycastHit hit;
            if (Physics.Raycast(new Ray(centerPos, dir), out hit, md.Radius, 1 << LayerManager.LAYER_WALL))
            {
                // If a wall lies within the monster's radius of the center, the spawn is pulled
                // back from the hit point by that radius.
                pos = hit.point - dir * md.Radius;
            }
            var sm = RoomDataManager.instance.CreateMonster(md, pos, forward);
            BufferAddition buff = new BufferAddition();
            // The new monster gets a movement speed bonus that a 100 ms timer removes.
            buff.PlayerSpeedPer = 4;
            sm.TotalAddition.AddProperty(buff);
            TimerSystem.Inst.AddModeTimer(100, new Callback(delegate
            {
                sm.TotalAddition.RemoveProperty(buff);
            }), false);
        }
    }
    /// <summary>
    /// 计算各个召唤物的角度
    /// </summary>
    /// <param name="start">起始角度</param>
    /// <param name="diff">角度偏移量</param>
    /// <param name="count">召唤数量</param>
    private void CalcAngle(ref Vector3 start, ref Vector3 diff, int count)
    {
        //召唤数量为1个    扇形  数量时奇数  中间的方向为自身面朝的方向       其余的左右两边以中间那个两边平分   如果数量是偶数 就左右两边以总数量平分就好 
        if (count % 2 == 1)
        {
            // Odd count example: 3 monsters with angle 30 gives n 1, step 15 and start -15, so the
            // yaws are -15, 0 and +15. A single monster keeps the facing direction.
            int n = (count - 1) / 2;
            if (n > 0)
            {
                float an = _summonAngle / (n+1);
                diff = Vector3.up * an;
                start = start - Vector3.up * (_summonAngle - an);
            }
        }
        else
        {
            // Even count example: 4 monsters with angle 40 gives an 10, step 20 and start -30, so
            // the yaws are -30, -10, +10 and +30.
            float an = _summonAngle / count;
            diff = Vector3.up * an * 2;
            start = start - Vector3.up * (_summonAngle - an);
        }
    }
    public override void End()
    {
        base.End();
        
        // Idle is played and MoveEnd broadcast with false before the animation event is released.
        ctrl.modelEntity.PlaySkill((int)SkillCtrl.SkillAnim.Idle);
        SubSkill.Notify.broadcast((ushort)NotifyIdDefine.MoveEnd, false);
        ctrl.Notify.release<string>((ushort)NotifyIdDefine.AnimEvent, OnAnimEvent);
    }

    private void SummonAction()
    {
        if (triggerData == (int)ShotType.Arcs)
        {
            // Arcs spawns every monster in this one event from the caster's current yaw. It resets
            // _count and leaves it at the list length.
            var forward = _subSkill.Ctrl.SelfTrans.eulerAngles;
            Vector3 diff = Vector3.zero;
            CalcAngle(ref forward, ref diff, summoned.Length);
            _count = 0;
            while (_count < summoned.Length)
            {
                TrySummon(_subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.position, forward + diff*_count, _count);
                _count++;
            }
        }
        else
        {
            if (triggerData == (int)ShotType.MultTrack)
                FaceToTarget();
            // Other modes spawn one monster per event, with _count++ moving to the next id.
            TrySummon(_subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.position, _subSkill.Ctrl.SelfTrans.eulerAngles, _count++);
        }
    
        
        // Going back to Idle lets Action replay the action animation for the next summon.
        ctrl.modelEntity.PlaySkill((int) SkillCtrl.SkillAnim.Idle);

    }

    private void OnAnimEvent(string funcName)
    {
        //召喚
        if (funcName == EventName)
        {
            SummonAction();
        }
    }
}

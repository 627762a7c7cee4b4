/*
 * Summons monsters of the configured id around the caster when the trigger starts: two for id 1,
 * one for any other. Each gets a random direction and distance, then is snapped to the nearest
 * walkable pathfinding node or pulled back from walls. Each monster spawns paused, with health
 * hidden and invincibility, until a timer resumes it. A pooled effect is recycled after 3 s. A
 * positive skillTime also ends the trigger by timer.
 */
using System;
using SkillTrigger;
using UnityEngine;


public class SkillTrigger_SummonMonster : SkillTriggerBase
{
    private int summonedID;
    private float skillTime;
    public const string EventName = "Summon";

    public SkillTrigger_SummonMonster(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition, int summoned, float _skillTime = 0) : base(index, subSkillBase, condition)
    {
        this.summonedID = summoned;
        // skillTime is in seconds. Zero or less means this trigger schedules no End of its own.
        this.skillTime = _skillTime;
    }


    public override void Start()
    {
        base.Start();
        
        TrySummon(_subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.position, _subSkill.Ctrl.SelfTrans.eulerAngles, 0);
        if (skillTime > 0)
        {
            // Seconds are converted to milliseconds and truncated, for example 1.5 gives 1500.
            TimerSystem.Inst.AddModeTimer((int)(skillTime*1000), new Callback(delegate { End(); }), false);
        }
    }

    public override void Action()
    {
        base.Action();
    }
    
    /// <summary>
    /// 召唤怪物
    /// </summary>
    /// <param name="centerPos"></param>
    /// <param name="index"></param>
    private void TrySummon(Vector3 centerPos, Vector3 forward, int index)
    {
        MonsterData md = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(this.summonedID);
        var num = 1;
        if (summonedID == 1) num = 2;
        for (int n = 0; n < num; n++)
        {

            // If the table has no entry for the id, the loop runs without spawning anything.
            if (md != null)
            {
                // The integer Random.Range excludes its maximum, so the yaw is a whole degree from
                // 0 to 359.
                Vector3 dir = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360),0) * Vector3.forward;
                // The extra distance is an integer from 2 to 5 beyond the two radii.
                Vector3 pos = centerPos + dir * (md.Radius + _subSkill.Ctrl.ppData.ModelRadius + UnityEngine.Random.Range(2,6));
                var nodeNear = AstarPath.active.GetNearest(pos);
                // If the nearest node is not walkable, a wall raycast along the direction may pull
                // the spawn back. If the ray hits nothing, the random point is kept.
                if (nodeNear.node.Walkable == false)
                {
                    RaycastHit hit;
                    if (Physics.Raycast(new Ray(centerPos, dir), out hit, md.Radius + _subSkill.Ctrl.ppData.ModelRadius + 4,
                        (1 << LayerManager.LAYER_AIRWALL) | (1 << LayerManager.LAYER_CAMWALL) | (1 << LayerManager.LAYER_WALL)))
                    {
                        pos = hit.point - dir * md.Radius;
                    }
                }
                else
                {
                    // A walkable nearest node replaces the random point with the node's own
                    // position.
                    pos = (Vector3)nodeNear.node.position;
                }

                int hp = md.Hp;
                // Unlike the boss summon, the monster keeps its full table HP.
                var sm = RoomDataManager.instance.CreateMonster(md, pos, forward, hp);
                sm.AiComponent.Pause = true;
                // The default wait is the current animator state length. Ids 44 and 48 replay a
                // named spawn clip from the start with a 2 s wait, and id 1 uses 2.5 s.
                float curTime = sm.Animator.GetCurrentAnimatorStateInfo(0).length;
                if (summonedID == 44 || summonedID == 48)
                {
                    curTime = 2;
                    sm.Animator.Play("Michael_spawn", 0, 0f);
                }
                if (summonedID == 1)
                {
                    curTime = 2.5f;
                    sm.Animator.Play("Zombie_spawn", 0, 0f);
                }
                // Seconds to milliseconds, for example 2.5 gives 2500.
                TimerSystem.Inst.AddModeTimer((int)(curTime*1000), new Callback(delegate
                {
                    sm.AiComponent.Pause = false;
                    sm.Hp.Active(true);
                }), false);
                SkillEffect buff = new SkillEffect();
                buff.skillId = summonedID + "_" + 5;
                buff.buffTarget = SkillEffect.BuffTargetType.Atker;
                buff.effectType = SkillEffectType.Invincible;
                buff.effectInterval = -1;
                // Invincibility lasts as long as the spawn wait, so it ends when the AI resumes.
                buff.effectTime = curTime;
                buff.buffProbability = 100;
                buff.SuperpositionMax = 1;
                sm.RPC_BuffAdd(summonedID + "_" + (int) buff.effectType, buff);
                sm.Hp.Active(false);

                //特效
                GameObject _fx = GamePool.instance.GetGO("KingMan_attack2_2", true);
                _fx.transform.position = sm.transform.position - new Vector3(0, 0.5f, 0);
                TimerSystem.Inst.AddModeTimer(3000, new Callback(delegate
                {
                    GamePool.instance.RecycleGO(_fx.name, _fx.transform);
                }), false);
            }
        }
    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.broadcast((ushort)NotifyIdDefine.MoveEnd, false);
    }


    private void OnAnimEvent(string funcName)
    {
    }
}

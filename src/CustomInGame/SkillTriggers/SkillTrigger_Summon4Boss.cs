/*
 * Summons one monster of the configured id in front of the caster when the trigger starts. The
 * monster gets 3% of its table HP, and its AI and health display are held off for the length of
 * its current animator state, during which it is invincible. A timer of the same length then
 * resumes the AI and health and reactivates the player button panel. A pooled effect at its feet
 * is recycled after 3000 ms. End broadcasts MoveEnd with false.
 */
using System;
using SkillTrigger;
using UnityEngine;


public class SkillTrigger_Summon4Boss : SkillTriggerBase
{
    private int summonedID;

    public const string EventName = "Summon";

    public SkillTrigger_Summon4Boss(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition, int summoned) : base(index, subSkillBase, condition)
    {
        this.summonedID = summoned;
    }


    public override void Start()
    {
        base.Start();
        
        // The index argument is not used by this TrySummon.
        TrySummon(_subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.position, _subSkill.Ctrl.SelfTrans.eulerAngles, 0);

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
        if (md != null)
        {
            // Only the caster's yaw is used, so the spawn lies straight ahead in the horizontal
            // plane.
            Vector3 dir = Quaternion.AngleAxis(forward.y, Vector3.up) * Vector3.forward;
            Vector3 pos = centerPos + dir * (md.Radius + _subSkill.Ctrl.ppData.ModelRadius);
            RaycastHit hit;
            // Air walls, camera walls and static walls are all checked. On a hit, the spawn is
            // pulled back by the monster's radius.
            if (Physics.Raycast(new Ray(centerPos, dir), out hit, md.Radius, (1 << LayerManager.LAYER_AIRWALL)|(1 << LayerManager.LAYER_CAMWALL)|(1 << LayerManager.LAYER_WALL)))
            {
                pos = hit.point - dir * md.Radius;
            }

            int hp = md.Hp;
            // Example: a table Hp of 1000 gives 30, and RoundToInt rounds half values to even.
            hp = Mathf.RoundToInt(hp * 0.03f);
            var sm = RoomDataManager.instance.CreateMonster(md, pos, forward, hp);            
            // Listeners get the spawned player id and the monster table id as a string.
            _subSkill.Ctrl.Notify.broadcast((ushort) NotifyIdDefine.ShowEnemyRobot, sm.ppData.PlayerID, md.ID.ToString());
            sm.AiComponent.Pause = true;
            // The wait is the length of the animator's current state on layer 0 at the moment of
            // spawning.
            var curTime = sm.Animator.GetCurrentAnimatorStateInfo(0).length;
            var timer = Timer.AddTimer(curTime, "Summon4Boss");
            timer.OnCompleted(() => {
                // The timer callback checks that the monster still exists before resuming its AI.
                if (sm != null)
                {
                    sm.AiComponent.Pause = false;
                    sm.Hp.Active(true);
                }
                if(PlayerButtonEventReg.instance!=null)
                    PlayerButtonEventReg.instance.SetActive(true);
            });
            
            SkillEffect buff = new SkillEffect();
            buff.skillId = summonedID+"_"+5;
            buff.buffTarget = SkillEffect.BuffTargetType.Atker;
            buff.effectType = SkillEffectType.Invincible;
            buff.effectInterval = -1;
            // The invincibility lasts exactly the wait, so it ends together with the pause.
            buff.effectTime = curTime;
            buff.buffProbability = 100;
            buff.SuperpositionMax = 1;
            sm.RPC_BuffAdd(summonedID+"_"+(int)buff.effectType, buff);
            sm.Hp.Active(false);
            
            //特效
            GameObject _fx = GamePool.instance.GetGO("KingMan_attack2_2", true);
            // The effect is set half a unit below the monster's position.
            _fx.transform.position = sm.transform.position - new Vector3(0, 0.5f, 0);
            TimerSystem.Inst.AddModeTimer(3000, new Callback(delegate
            {
                GamePool.instance.RecycleGO(_fx.name, _fx.transform);
            }), false);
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

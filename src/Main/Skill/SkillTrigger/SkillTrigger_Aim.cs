/*
 * On start, flattens the effect to a pure yaw at height 0.6. If the SkillTarget's player exists,
 * it sends OnTrigger_Notify with that player's collider, position and the Enter type, as a
 * collider entry would. Action and End add nothing to the base behaviour.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    /// <summary>
    /// 瞄准技能释放时，当前指向中最近的一个玩家,主要用于攻速技能，后旋手雷，手雷等无需跟随对象的技能
    /// </summary>
    public class SkillTrigger_Aim : SkillTriggerBase
    {

        public SkillTrigger_Aim(int index, SubSkillBase subSkillBase,
            SkillTriggerConditionBase condition)
            : base(index, subSkillBase, condition)
        {

        }

        public override void Start()
        {
            base.Start();

            if (SubSkill.Fx != null)
            {
                SubSkill.Fx.transform.rotation = Quaternion.Euler(0, SubSkill.Fx.transform.eulerAngles.y, 0);
                SubSkill.Fx.transform.position = new Vector3(SubSkill.Fx.transform.position.x, 0.6f,
                    SubSkill.Fx.transform.position.z); 
            }

            CharacterBaseCtrl target = RoomDataManager.instance.GetPlayerCtrl(
                SubSkill.SkillTarget.TargetId);

            if (target != null)
            {
                // No physical contact is needed, and a missing player sends nothing.
                SubSkill.Notify.broadcast(SkillConst.OnTrigger_Notify, target.GetComponent<Collider>(),
                                              target.transform.position, SkillCollider.OnTriggerType.Enter);
            }
        }

        public override void Action()
        {
            base.Action();
        }

        public override void End()
        {
            base.End();
        }


    }
}

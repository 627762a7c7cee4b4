/*
 * Passes while the owner from param[0] is alive and health over max health is at least _hpPercent.
 * Health 80 of 100 passes for 0.75, and 70 does not. Init must run first.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_UpperHp : SkillTriggerConditionBase
    {
        float _hpPercent;

        CharacterBaseCtrl _owner;

        public SkillTriggerCondition_UpperHp(float hpPercent)
        {
            _hpPercent = hpPercent;
        }


        public override void Init(string[] param)
        {
            _owner = RoomDataManager.instance.GetPlayerCtrl(param[0]);
        }

        //通过事件通知驱动
        public override bool CheckCondition()
        {
            if (!_owner.HasDead)
            {
                if (_owner.Health * 1f / _owner.MaxHealth * 1f >= _hpPercent)
                {

                    return true;
                }
            }
            return false;
        }

    }
}

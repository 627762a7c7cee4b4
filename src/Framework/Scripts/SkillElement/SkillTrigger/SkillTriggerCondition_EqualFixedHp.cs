/*
 * Passes only while the owner, looked up in Init from param[0], is alive and its health equals the
 * fixed value exactly. With a value of 1, health 2 fails and health 1 passes. Init must run before
 * the first check.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_EqualFixedHp:SkillTriggerConditionBase
    {
        int _fixedRemainHp;
        CharacterBaseCtrl _owner;

        public SkillTriggerCondition_EqualFixedHp(int fixedRemainHp)
        {
            _fixedRemainHp = fixedRemainHp;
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
                if (  _owner.Health == _fixedRemainHp)
                {

                    return true;
                }
            }
            return false;
        }

    }
}

/*
 * Passes when the player named by param[0] exists, the local player is alive, and the two are
 * closer than the given range.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_SomeoneDeadInRange : SkillTriggerConditionBase
    {
        float _range;
        string _deadId = "";

        public SkillTriggerCondition_SomeoneDeadInRange(float range)
        {
            _range = range;
        }
        public override void Init(string[] param)
        {
            _deadId = param[0];
        }

        public override bool CheckCondition()
        {
            var playerCtrl = RoomDataManager.instance.GetPlayerCtrl(_deadId);

            if (playerCtrl != null && !PlayerCtrl.LocalPlayerInstance.HasDead)
            {
                // Compares squared distance with squared range to avoid a square root. A range of
                // 3 gives 9, so a distance of 2.5 (6.25) passes and a distance of exactly 3 does
                // not.
                if (Vector3.SqrMagnitude(playerCtrl.transform.position - PlayerCtrl.LocalPlayerInstance.transform.position) < Mathf.Pow(_range, 2))
                {
                    Debug.LogError("范围内有玩家死亡");
                    return true;
                }
            }
            return false;
        }
    }
}

/*
 * Passes when the player whose id arrives in Init as param[0] exists and has health 0. The player
 * is looked up again on every check, so an unknown id simply fails.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_KillPlayer : SkillTriggerConditionBase
    {
        string _playerId = "";

        public override void Init(string[] param)
        {
            _playerId = param[0];
        }

        public override bool CheckCondition()
        {
            var playerCtrl = RoomDataManager.instance.GetPlayerCtrl(_playerId);

            if (playerCtrl != null && playerCtrl.Health == 0)
            {
                return true;
            }

            return false;
        }
    }
}

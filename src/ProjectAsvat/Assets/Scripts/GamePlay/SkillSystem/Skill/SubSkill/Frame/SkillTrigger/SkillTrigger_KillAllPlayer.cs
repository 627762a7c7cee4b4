/*
 * When it starts, deals a 999999999-point hit to every living player on team _teamId, then ends at
 * once and broadcasts 106 with true.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTrigger_KillAllPlayer : SkillTrigger.SkillTriggerBase
{
    private int _teamId;
    public SkillTrigger_KillAllPlayer(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, int teamId)
        : base(index, subSkillBase, condition)
    {
        _teamId = teamId;
    }

    public override void Start()
    {
        base.Start();
        List<PlayerCtrl> playerList = RoomDataManager.instance.GetTeamPlayerCtrl(_teamId);
        int total = playerList.Count;
        for (int i = 0; i < total; i++)
        {
            // Null entries and players already dead are skipped, so each living player is hit
            // exactly once.
            if (playerList[i] != null && !playerList[i].HasDead)
            {
                playerList[i].OnDamage(999999999, "", null, 0, null);
            }
        }
        End();
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.broadcast<bool>(106, true);
    }
}

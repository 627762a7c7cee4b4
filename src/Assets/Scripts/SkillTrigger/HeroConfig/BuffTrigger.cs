/*
 * Condition codes for skill triggers. Values start at 100, not 0, and rise by one per member, from
 * Time at 100 to KillPlayerBy100058 at 127. A zero or default-initialized field is therefore not a
 * valid member.
 */
using UnityEngine;

namespace SkillTrigger {
    public enum ConditionType {
        /// <summary>
        /// Codes are explicit, so reordering members keeps stored numbers; a new member needs its
        /// own unused number.
        /// </summary>
        Time = 100,
        BeHit = 101,
        Dead = 102,
        Broadcast = 103,
        UseSkillCount = 104,
        BelowHp = 105,
        GreaterHp = 106,
        KillPlayer = 107,
        BeKillByPlayer = 108,
        UseSkill = 109,
        HitPlayer = 110,
        HitPlayerWhenHeSlowDown = 111,
        UseSkillBall = 112,
        TimeCountDown = 113,
        HitPlayerWhenDebuff = 114,
        Reborn = 115,
        SomeoneDeadInRange = 116,
        InGrassOrLava = 117,
        WillKillPlayer = 118,
        WhenSkillCD = 119,
        EnemyInRange = 120,
        JoyStickMove = 121,
        JoyStickStop = 122,
        RebornOnce = 123,
        RemainHp = 124,
        MissionComplete = 125,
        KillPlayerByWpon = 126,
        KillPlayerBy100058 = 127,
    }
}

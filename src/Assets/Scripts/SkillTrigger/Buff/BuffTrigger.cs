/*
 * Buff target choice: None 0, Attacker 1, Target 2.
 */
using UnityEngine;

namespace SkillTrigger.Buff {
    public enum BuffTarget {
        None = 0,
        Attacker = 1,
        Target = 2,
    }
}

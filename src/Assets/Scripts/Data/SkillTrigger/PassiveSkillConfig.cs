/*
 * Holds the passive-skill registry. Dic maps a skill id to a PassiveConfigItem, which pairs a
 * trigger condition type and a condition object with the skill to cast. Init creates one object of
 * each listed passive and skill-config class and keeps no reference to any of them, so any effect
 * of Init comes from those constructors. Skill configs such as SkillConfig_SiWangFenLie add their
 * own entries to Dic from InitConfig through ParseSkillTxt.Instance.PassiveSkillConfig. They use
 * Dictionary.Add, so each id can be registered only once.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class PassiveSkillConfig
{
    /// <summary>
    /// Only the side effects of the constructors matter here, because each instance is dropped as
    /// soon as its line finishes.
    /// </summary>
    public void Init()
    {
        new Passive_100000();
        new Passive_100001();
        new Passive_100002();
        new Passive_100003();
        new Passive_100004();
        new Passive_100005();
        new Passive_100006();
        new Passive_100007();
        new Passive_100008();
        new Passive_100009();
        new Passive_100010();

        new Passive_100011();
        new Passive_100012();
        new Passive_100013();
        new Passive_100014();
        new Passive_100015();
        new Passive_100016();
        new Passive_100017();
        new Passive_100018();
        new Passive_100019();
        new Passive_100020();

        new Passive_100021();
        new Passive_100023();
        new Passive_100024();
        new Passive_100025();
        new Passive_100026();
        new Passive_100027();
        new Passive_100028();
        new Passive_100029();
        new Passive_100030();

        new Passive_100031();
        new Passive_100032();
        new Passive_100033();
        new Passive_100034();
        new Passive_100035();
        new Passive_100036();
        new Passive_100037();
        new Passive_100038();
        new Passive_100039();
        new Passive_100040();

        new Passive_100041();
        new Passive_100042();
        new Passive_100043();
        new Passive_100044();
        new Passive_100045();
        new Passive_100046();
        new Passive_100047();
        new Passive_100048();
        new Passive_100049();
        new Passive_100050();

        new Passive_100051();
        new Passive_100052();
        new Passive_100053();
        new Passive_100054();
        new Passive_100055();
        new Passive_100056();
        new Passive_100057();
        new Passive_100058();
        new Passive_100059();
        new Passive_100060();
        new Passive_100061();

        new Passive_200014();
        new Passive_200018();
        new Passive_FullFirePower();
        new Passive_200020();
        new Passive_200021();
        new Passive_200022();
        new Passive_200023();
        new Passive_200024();
        new Passive_200025();
        new Passive_200026();
        new Passive_200027();
        new Passive_200028();
        new Passive_200029();
        new Passive_200030();
        new Passive_200032();
        new Passive_200033();
        new Passive_200034();
        new Passive_200035();
        new Passive_200036();
        new Passive_200037();
        new Passive_200038();
        new Passive_200039();
        new Passive_200040();
        new Passive_200041();
        new Passive_200042();
        new Passive_200043();
        new Passive_200013();
        new Passive_300001();
        new Passive_300002();
        new Passive_300003();
        new Passive_300004();
        new Passive_300005();
        new Passive_300006();
        new Passive_300007();
        new Passive_300008();
        // The last three entries are skill configs, not Passive_ classes.
        // SkillConfig_SiWangFenLie's InitConfig adds the Dic entry for id 200001 with condition
        // BeKillByPlayer.
        new SkillConfig_SiWangFenLie();
        new SkillConfig_BuffDrop();
        new SkillConfig_BuffAttach();
    }

    /// <summary>
    /// Keyed by skill id. Dictionary.Add throws ArgumentException when a second registration uses
    /// the same id, so each passive id must be unique.
    /// </summary>
    public Dictionary<string, PassiveConfigItem> Dic = new Dictionary<string, PassiveConfigItem>();

    /// <summary>
    /// Bundles the trigger event type, a condition object, the skill id and a cancel flag for one
    /// passive. Because it is a struct, it is copied whenever it is read out of Dic.
    /// </summary>
    public struct PassiveConfigItem
    {
        public ConditionType Type;
        public SkillTriggerConditionBase Condition;
        public string SkillId;
        public bool CanCancelSkill;

        /// <summary>
        /// canCancelSkill defaults to true, so callers that pass only three arguments get a
        /// cancellable entry. SkillConfig_SiWangFenLie is one such caller.
        /// </summary>
        public PassiveConfigItem(ConditionType type, SkillTriggerConditionBase condition, string skillId, bool canCancelSkill = true)
        {
            Type = type;
            Condition = condition;
            SkillId = skillId;
            CanCancelSkill = canCancelSkill;
        }
    }
}

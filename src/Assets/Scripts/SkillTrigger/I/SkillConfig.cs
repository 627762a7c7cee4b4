/*
 * Contract for a skill configuration source, plus SkillTxt, a plain struct holding a skill id and
 * arrays of trigger names and trigger parameters.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

namespace SkillTrigger
{
    public interface ISkillConfig
    {
        void InitConfig();

        SkillMain GetSkillMain(string ownerId);

        List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl);

        List<SubSkillBase> GetSecondSkillBase(CharacterBaseCtrl ctrl);

        List<SubSkillBase> GetThirdSkillBase(CharacterBaseCtrl ctrl);
    }
    /// <summary>
    /// Copying this struct copies the array references, so copies share the same arrays.
    /// </summary>
    public struct SkillTxt
    {
        public string SkillId;
        public string[] TriggerName;
        public string[] TriggerParam;
    }
}

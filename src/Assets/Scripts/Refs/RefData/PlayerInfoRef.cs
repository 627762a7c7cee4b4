/*
 * Serializable learned-skill records. SkillJson holds a skill id and whether the skill is
 * combined, and SkillJsonList wraps an array of them for JSON.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SkillJson
{
    public bool IsCombineSkill;
    public string SkillId;
    public SkillJson(string skillId, bool isCombineSkill)
    {
        IsCombineSkill = isCombineSkill;
        SkillId = skillId;
    }
}

[Serializable]
public class SkillJsonList
{
    public SkillJson[] array;
}

/*
 * Abstract skill body contract: subclasses report a main skill id and an init flag, and provide
 * OnUpdate, UseSkill and Clear.
 */
using SkillTrigger;
using UnityEngine;

//技能 物理碰撞body
public abstract class SkillMain_Abs : ISkillBody
{
    public abstract string MainSkillId { get; }
    public abstract bool IsInit { get; }
    public abstract void OnUpdate();

    public abstract void UseSkill(string atkId, SkillTarget skillTarget, int skillStep);

    public abstract void Clear();
}

/*
 * Abstract player skill component holding a SkillBase array. Init only stores the controller and
 * does not read skillIds.
 */
using UnityEngine;

namespace AI
{
public abstract class SkillComponent : IComponent
{
    protected SkillBase[] _skills;
    protected PlayerCtrl _ctrl;

    public virtual void Init(PlayerCtrl ctrl, int[] skillIds)
    {
        _ctrl = ctrl;
    }
    public abstract void Clear();
    public abstract void OnUpdate();
}
}

/*
 * Skill target that also carries FxParent, the transform passed to the constructor; the body
 * repeats the base assignments, so only FxParent adds state.
 */
using UnityEngine;

public class SkillTarget_Gun : SkillTarget
{
    public Transform FxParent;

    public SkillTarget_Gun(Vector3 startEuler, Vector3 pos, string targetId, SkillTargetEnum targetType,
        bool relativeEuler = false, Transform trans = null)
        : base(startEuler, pos, targetId, targetType, relativeEuler)
    {
        _startEuler = startEuler;
        _startPos = pos;
        _targetId = targetId;
        _targetType = targetType;
        _relativeEuler = relativeEuler;
        FxParent = trans;
    }


    public SkillTarget_Gun()
    {
    }
}

/*
 * Skill target that also records an EquipType; its constructor passes relativeEuler false to the
 * base, so RelativeEuler starts false.
 */
using UnityEngine;

public class SkillTarget_Wpon : SkillTarget
{
    public EquipType _equipType;

    public SkillTarget_Wpon(Vector3 startEuler, Vector3 pos, string targetId, SkillTargetEnum targetType,
        EquipType equipType) : base(startEuler, pos, targetId, targetType, false)
    {
        _startEuler = startEuler;
        _startPos = pos;
        _targetId = targetId;
        _targetType = targetType;
        _equipType = equipType;
    }

    public SkillTarget_Wpon()
    {
    }
}

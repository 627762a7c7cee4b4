/*
 * Carries where a skill is aimed and at what: start position and euler, target id and type, and
 * whether the euler is relative. The parameterless constructor leaves every field at its default,
 * and the RPC handlers fill them in one by one.
 */
using UnityEngine;

public class SkillTarget
{
    public string SkillId;

    //释放偏移方向
    protected Vector3 _startEuler;

    //目标点
    protected Vector3 _startPos;
    protected string _targetId;
    protected SkillTargetEnum _targetType;

    //瞄准方向偏移
    protected bool _relativeEuler;

    public Vector3 StartEuler
    {
        get { return _startEuler; }
        set { _startEuler = value; }
    }

    public Vector3 StartPos
    {
        get { return _startPos; }
        set { _startPos = value; }
    }

    public string TargetId
    {
        get { return _targetId; }
        set { _targetId = value; }
    }

    public SkillTargetEnum TargetType
    {
        get { return _targetType; }
        set { _targetType = value; }
    }

    public bool RelativeEuler
    {
        get { return _relativeEuler; }
        set { _relativeEuler = value; }
    }

    /// <summary>
    /// TargerPos has no backing field and neither constructor sets it.
    /// </summary>
    public Vector3 TargerPos { get; set; }

    /// <summary>
    /// The defaults give target id "0", the Enemy type and an absolute euler.
    /// </summary>
    public SkillTarget(Vector3 startEuler, Vector3 pos, string targetId = "0", SkillTargetEnum targetType = SkillTargetEnum.Enemy, bool relativeEuler = false)
    {
        _startEuler = startEuler;
        _startPos = pos;
        _targetId = targetId;
        _targetType = targetType;
        _relativeEuler = relativeEuler;
    }

    public SkillTarget()
    {
    }
}

/*
 * A sub-skill with a fixed index, a stored orbit speed and a fly flag. ActiveFly stores the flag
 * and broadcasts it on the notifier with NotifyAroundFly, and Reset broadcasts
 * SecondAimTarget_Notify.
 */
using UnityEngine;

public class SubSkillAround : SubSkillBase
{
    protected int _index;
    protected bool _fly;
    private float _aroundVelocity;
    public bool Pause { get; set; }

    public int Index
    {
        get
        {
            return _index;
        }
    }


    /// <summary>
    /// The index is fixed here and read back only through Index.
    /// </summary>
    public SubSkillAround(int index)
    {
        _index = index;
    }

    public bool Fly
    {
        get
        {
            return _fly;
        }
    }

    public float AroundVelocity
    {
        get
        {
            return _aroundVelocity;
        }
    }

    public void SetSpeed(float velocity)
    {
        _aroundVelocity = velocity;
    }

    public void Reset()
    {
        _notify.broadcast(SkillConst.SecondAimTarget_Notify);
    }

    public void ActiveFly(bool active)
    {
        _fly = active;
        _notify.broadcast(SkillConst.NotifyAroundFly, active);
    }



}

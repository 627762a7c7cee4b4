/*
 * An orbiting sub-skill with a settable FlyIdle flag that can be fired.
 */
using UnityEngine;

public class SubSkillAround_Bullet : SubSkillAround
{
    private bool _flyIdle = true;


    public SubSkillAround_Bullet(int index)
        : base(index)
    {

    }

    public bool FlyIdle
    {
        get
        {
            return _flyIdle;
        }
        set
        {
            _flyIdle = value;
        }
    }

    /// <summary>
    /// Sends the fly notice with true, then the fire notice, in that order; the Fly flag itself is
    /// not updated here.
    /// </summary>
    public void Fire()
    {
        _notify.broadcast(SkillConst.NotifyAroundFly, true);
        _notify.broadcast(SkillConst.Fire_Notify);
    }
}

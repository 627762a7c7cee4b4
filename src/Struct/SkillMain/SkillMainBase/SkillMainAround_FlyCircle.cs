/*
 * Builds up a fire power value while flying is active and broadcasts it to every ring member each
 * update. It also re-aligns the ring at the first ActiveFly call after a sub-skill is added.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillMainAround_FlyCircle : SkillMainAround
{
    private bool _isBiggeer;
    private float _firePower;
    private bool _fire;

    private bool _alignment;

    public override void AddSkillBase()
    {
        base.AddSkillBase();
        // Makes the next ActiveFly call align at once, after which the flag is cleared.
        _alignment = true;
    }

    public override void ActiveFly(bool activeFly)
    {
        _fire = activeFly;
        base.ActiveFly(activeFly);
        if (_alignment)
        {
            Alignment();
        }

        _alignment = false;
    }

    protected override void Alignment()
    {
        base.Alignment();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (_fire)
        {
            if (_isBiggeer)
            {
                // Power grows by frame time and caps at 1.5, e.g. half a second of firing gives
                // 0.5; when not firing it resets to 0.
                _firePower += Time.deltaTime;
                if (_firePower >= 1.5f)
                {
                    _firePower = 1.5f;
                }
            }
        }else
        {
            _firePower = 0f;
            _isBiggeer = true;
        }
        List<SubSkillBase> mSubSkills = _subSkills[0];
        int icount = mSubSkills.Count;
        for (int i = 0;i < icount;i++)
        {
            mSubSkills[i].Notify.broadcast(CNotifyId.UpdateFirePower, _firePower);
        }
    }
}

/*
 * Fires the whole ring at once. Each update it checks that every member is a SubSkillAround_Bullet
 * that is both FlyIdle and Fly, and only then calls Fire on all of them.
 */
using UnityEngine;


public class SkillMainAround_Bullet : SkillMainAround
{
    private bool _readyFire;

    public override void OnUpdate()
    {
        base.OnUpdate();
        _readyFire = false;
        SubSkillQueue mSubSkills = _subSkills[0];
        int icount = mSubSkills.Count;
        for (int i = 0;i < icount;i++)
        {
            SubSkillAround_Bullet subSkill = mSubSkills[i] as SubSkillAround_Bullet;
            if (subSkill != null && subSkill.FlyIdle && subSkill.Fly)
            {
                _readyFire = true;
            }else
            {
                // One member that is not ready stops the scan and blocks firing for this update;
                // an empty ring also leaves _readyFire false.
                _readyFire = false;
                break;
            }
        }
        if (_readyFire)
        {
            for (int i = 0; i < icount; i++)
            {
                SubSkillAround_Bullet subSkill = mSubSkills[i] as SubSkillAround_Bullet;
                if (subSkill != null)
                {
                    subSkill.Fire();
                }
            }
        }
    }
}

/*
 * Holds a skill's reference data and its cooldown timing in game time. GoToCD sets the time the
 * skill is next usable, and IsInCD compares the current Time.time against that time.
 */
using UnityEngine;

namespace AI
{
public class SkillBase
{
    protected SkillState _state;
    protected float _nextSkillTime;

    protected RefSkillInfo _dt;
    public RefSkillInfo Dt
    {
        get { return _dt; }
    }

    public void Init(RefSkillInfo dt)
    {
        _dt = dt;
    }


    /// <summary>
    /// 定制技能读cd
    /// </summary>
    /// <param name="aiLevel">AI等级</param>
    public void GoToCD(int aiLevel = 0)
    {
        // From AI level 6 up, the cooldown shrinks by 5% per level. For example, level 8 gives 1 -
        // 0.4 = 0.6, so a 10 s cooldown becomes 6 s. At level 20 the factor reaches 0.
        if (aiLevel >= 6)
        {
            _nextSkillTime = Time.time + Dt.skillCDTimes * (1 - aiLevel * 0.05f);
        }
        else
        {
            _nextSkillTime = Time.time + Dt.skillCDTimes;
        }
    }
    /// <summary>
    /// 在释放技能cd中
    /// </summary>
    public bool IsInCD()
    {
        // A new instance has _nextSkillTime 0, so it is not in cooldown until GoToCD is first
        // called.
        if (Time.time >= _nextSkillTime)
        {
            return false;
        }
        return true;
    }
    public void OnUpdate()
    {
        switch (_state)
        {
            case SkillState.None:

                break;
            case SkillState.Ready:

                break;
            case SkillState.Execute:

                break;
            case SkillState.Finish:

                break;
            default:
                break;
        }
    }


}
}

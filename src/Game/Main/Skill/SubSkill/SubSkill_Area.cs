/*
 * An area sub-skill whose Fx release depends on whether it channels.
 */
using UnityEngine;

public class SubSkill_Area : SubSkillBase
{
    private bool _isChannel;

    public bool IsChannel
    {
        get
        {
            return _isChannel;
        }
    }

    public SubSkill_Area(bool isChannel)
    {
        _isChannel = isChannel;
    }

    /// <summary>
    /// Non-channel areas return _fx to the pool 3000 ms later, reading _fx when the timer fires and
    /// skipping the FxDuration check of RecycleGo. Channel areas go through RecycleGo at once.
    /// </summary>
    public void RecycleFx()
    {
        if (!_isChannel)
        {
            TimerSystem.Inst.AddTimer(3000, new Callback(() =>
            {
                GamePool.instance.RecycleGO(_fx.name, _fx.transform);
            }), true);
        }
        else
        {
            RecycleGo();
        }
    }




}

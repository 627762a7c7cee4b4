/*
 * Spawns the SkillTrigger_PlayFx effect at the world point projected from the bottom centre of the
 * screen, at the local player's effect height. It then applies a fixed Euler rotation.
 */
using UnityEngine;

public class SkillTrigger_PlayFxByScreenPos : SkillTrigger_PlayFx
{
    private Vector3 _euler;

    public SkillTrigger_PlayFxByScreenPos(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, string fxOffset, Vector3 euler, bool isAddToTarget, float lifeTime, float fxScale, float delayShowTime, bool relativeOffset = true) : base(index, skillBase, condition, fxName, fxOffset, isAddToTarget, lifeTime, fxScale, delayShowTime, relativeOffset)
    {
        _euler = euler;
    }

    public override void Start()
    {
        this._triggerState = SkillTrigger.TriggerState.Running;

        Vector3 a2;
        Vector2 pos;
        // Screen point (half width, 0) is the bottom centre. The Vector2 converts to a Vector3
        // with z = 0 before Camera.main projects it.
        pos = new Vector2(Screen.width * 0.5f, 0);
        a2 = Camera.main.ScreenToWorldPoint(pos);
        Vector2 dir;
        dir = new Vector2(Screen.width * 0.5f, Screen.height + 100);
        Vector3 b = Camera.main.ScreenToWorldPoint(dir);
        b = b - a2;
        b = b.normalized;
        b.y = 0;
        // Only x and z come from the projection, and y is replaced by the local player's TranFx
        // height.
        a2.y = PlayerCtrl.LocalPlayerInstance.TranFx.position.y;
        Vector3 initPos = a2 + _fxOffset;


        if (_delayShowTime > 0)
        {
            _timer = TimerSystem.Inst.AddModeTimer((int)(_delayShowTime * 1000), delegate ()
            {
                this.CreateFx(initPos);
            });
        }
        else
        {
            this.CreateFx(initPos);
        }
        // The rotation goes to the sub-skill's Fx, which CreateFx reuses when set. It is applied
        // right after CreateFx runs or its timer is scheduled.
        _subSkill.Fx.transform.rotation = Quaternion.Euler(_euler);
    }
}

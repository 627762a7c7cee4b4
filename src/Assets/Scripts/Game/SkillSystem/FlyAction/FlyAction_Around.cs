/*
 * Orbits an effect around its owner on a slowly widening spiral. The swept angle is counted down
 * from a scaled budget, and FlyUpdate returns what is left of it.
 */
using UnityEngine;

public class FlyAction_Around : FlyActionBase
{
    FlyAction.FlyParam _param;
    float _moveDisDelta;
    float _maxDis;
    CharacterBaseCtrl _ctrl;

    Vector3 _dir = Vector3.zero;
    float _radius = 0.8f;
    bool _firstFrame;
    public FlyAction_Around(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
        // Init scales the passed parameter object in place, so Speed becomes degrees per second
        // and Distance the total degrees to sweep; Speed 2 and Distance 2 give 100° per second
        // over 180°, about 1.8 s.
        _param.Speed *= 50f;
        _param.Distance *= 90f;
        _maxDis = _param.Distance;
        _firstFrame = true;

    }
    public override float FlyUpdate(GameObject Fx)
    {
        if (_firstFrame)
        {
            // The first position is 60° to the left of world forward at the starting radius, not
            // relative to the owner's facing.
            Fx.transform.position = _ctrl.transform.position + Quaternion.Euler(0, -60, 0) * Vector3.forward * _radius;
            _firstFrame = false;
        }
        _moveDisDelta = _param.Speed * Time.deltaTime;
        if (_ctrl.HasDead && Fx.activeSelf == false)
        {
            Fx.SetActive(false);
            _ctrl.Notify.broadcast((ushort)MsgIDLocalHero.DEAD_CORPSE, false);
        }
        else
        {
            _dir = (Fx.transform.position - _ctrl.transform.position).normalized;
            _dir.y = 0;
            Fx.transform.position = _ctrl.transform.position + _dir * _radius * _ctrl.transform.localScale.y;
            // The radius grows by 0.8 per second and is also multiplied by the owner's y scale
            // when the effect is placed.
            _radius += Time.deltaTime * 0.8f;
            Fx.transform.RotateAround(_ctrl.transform.position, Vector3.up, _moveDisDelta);
        }
        _param.Distance -= _moveDisDelta;
        return _param.Distance;
    }

    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}

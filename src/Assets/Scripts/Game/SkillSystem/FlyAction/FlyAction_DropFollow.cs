/*
 * Homes an effect in 3D straight at a followed character while holding a fixed rotation from the
 * parameters. When that character is missing or dead, it flies forward instead. It ends within
 * about 0.32 units of the target, or when the next step would use up the distance; either way its
 * height is set to 0.5.
 */
using UnityEngine;

// 追踪
public class FlyAction_DropFollow : FlyActionBase
{
    FlyAction.FlyParam_DropFollow _param;
    float _moveDisDelta;
    CharacterBaseCtrl _ctrl;

    float _maxDis;
    Vector3 _oldDir;
    public FlyAction_DropFollow(CharacterBaseCtrl followCtrl)
    {
        _ctrl = followCtrl;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        // Requires FlyParam_DropFollow, which supplies the Euler rotation.
        _param = param as FlyAction.FlyParam_DropFollow;
        _maxDis = _param.Distance;
    }
    public override float FlyUpdate(GameObject Fx)
    {
        _moveDisDelta = _param.Speed * Time.deltaTime;
        if (_ctrl == null || _ctrl.HasDead == true)
        {
            Fx.transform.position += Fx.transform.forward * _moveDisDelta;
        }
        else
        {
            if (_ctrl.HasDead == false)
            {
                _oldDir = (_ctrl.transform.position - Fx.transform.position).normalized;
                Fx.transform.rotation = Quaternion.Euler(_param.Euler);
                Fx.transform.position += _oldDir * _moveDisDelta;
                if (Vector3.SqrMagnitude(_ctrl.transform.position - Fx.transform.position) < 0.1f)
                {
                    Fx.transform.position = _ctrl.transform.position;
                    var pos = Fx.transform.position;
                    pos.y = 0.5f;
                    Fx.transform.position = pos;
                    return 0;
                }
            }
        }
        // The check runs before subtracting, so the flight stops on the step that would take the
        // remaining distance below zero.
        if (_param.Distance - _moveDisDelta < 0)
        {
            var pos = Fx.transform.position;
            pos.y = 0.5f;
            Fx.transform.position = pos;
            return 0;
        }
        _param.Distance -= _moveDisDelta;
        return _param.Distance;
    }

    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}

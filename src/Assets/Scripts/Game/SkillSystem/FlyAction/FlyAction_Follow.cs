/*
 * Steers an effect horizontally toward a followed character and faces it at the effect's own
 * height; if the character is missing or dead, the effect keeps flying forward. It snaps to the
 * target and returns 0 once the horizontal gap is under about 1.41 units. Otherwise it returns the
 * remaining distance, which is not clamped at zero.
 */
using UnityEngine;

// 追踪
public class FlyAction_Follow : FlyActionBase
{
    FlyAction.FlyParam _param;
    float _moveDisDelta;
    CharacterBaseCtrl _ctrl;

    float _maxDis;
    Vector3 _oldDir;
    public FlyAction_Follow(CharacterBaseCtrl followCtrl)
    {
        _ctrl = followCtrl;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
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
            if (_ctrl.HasDead==false)
            {
                _oldDir = _ctrl.transform.position - Fx.transform.position;
                _oldDir.y = 0;
                Fx.transform.LookAt(new Vector3(_ctrl.transform.position.x,Fx.transform.position.y,_ctrl.transform.position.z));

                Fx.transform.position += _oldDir.normalized * _moveDisDelta;
                // The gap is measured before this frame's step, as a squared length compared with
                // 2.
                if (Vector3.SqrMagnitude(_oldDir) < 2)
                {
                    Fx.transform.position = _ctrl.transform.position;
                    return 0;
                }
            }
        }
        _param.Distance -= _moveDisDelta;
        return _param.Distance;
    }

    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}

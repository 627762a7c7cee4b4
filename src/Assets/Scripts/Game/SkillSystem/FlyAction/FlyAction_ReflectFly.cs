/*
 * Flies an effect down a straight corridor 4 units wide, zigzagging between its walls. The
 * corridor is defined by a helper transform placed at the owner with the shoot point's rotation.
 * Each step moves along the current direction, converts the position into the corridor's local
 * space and reflects the direction off a side wall when the effect meets one. Reaching the
 * corridor's length destroys the helper and returns 0.
 */
using System;
using UnityEngine;

public class FlyAction_ReflectFly : FlyActionBase
{
    FlyAction.FlyParam _param;
    float _moveDisDelta;
    float _maxDis;

    CharacterBaseCtrl _ctrl;
    Vector3 _dir = Vector3.zero;
    Transform _trans;
    Vector3 _leftNormal;
    Vector3 _rightNormal;
    float _width = 2;
    Vector3 _fxPos;
    float _randomAngleNormal;
    System.Random _random;
    public FlyAction_ReflectFly(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
        // The starting direction is 30° to 60° to either side of the owner's forward, and a roll
        // above 50 picks the side.
        _dir = Quaternion.Euler(0, RandomTool.Range(30f, 60f) * (RandomTool.Range(0, 100) > 50 ? 1 : -1), 0) * _ctrl.SelfTrans.forward;
        _dir.y = 0;
        GameObject tempObj = new GameObject();
        _trans = tempObj.transform;
        _trans.rotation = _ctrl.TranShootStartPoint.rotation;
        _trans.position = _ctrl.transform.position;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
        _maxDis = _param.Distance;
        _rightNormal = _trans.TransformPoint(new Vector3(_width, 0, _maxDis)) - (_trans.position + _trans.right * (_width));
        _rightNormal = _rightNormal.normalized;
        _rightNormal.y = 0;

        _leftNormal = _trans.TransformPoint(new Vector3(-_width, 0, _maxDis)) - (_trans.position + _trans.right * (-_width));
        _leftNormal = _leftNormal.normalized;
        _leftNormal.y = 0;

        // Both wall normals are tilted by this random 0° to 6°, so the bounces drift from a
        // perfect zigzag.
        _randomAngleNormal = RandomTool.Range(0f, 6f);
    }
    public override float FlyUpdate(GameObject Fx)
    {
        _moveDisDelta = _param.Speed * Time.deltaTime;
        Fx.transform.position += _dir * _moveDisDelta;
        _fxPos = _trans.InverseTransformPoint(Fx.transform.position);
        if (Reflect(_fxPos))
        {
            if (IsLeft(_fxPos))
            {
                _dir = Vector3.Reflect(_dir, (Quaternion.Euler(0, -_randomAngleNormal, 0) * _trans.right));
            }
            else
            {
                _dir = Vector3.Reflect(_dir, (Quaternion.Euler(0, _randomAngleNormal, 0) * _trans.right * (-1)));
            }

        }
        // Only local z progress is checked, and the parameter distance is returned unchanged until
        // then.
        if (_fxPos.z < _maxDis)
        {
            return _param.Distance;
        }
        GameObject.Destroy(_trans.gameObject);
        return 0;
    }
    private bool IsLeft(Vector3 localPos)
    {
        if (localPos.x < 0)
        {
            return true;
        }
        return false;
    }
    private bool Reflect(Vector3 localPos)
    {
        if (localPos.x >= _width || localPos.x <= -_width)
        {
            return true;
        }
        return false;
    }
    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}

/*
 * Drops an effect straight down from 30 units above its spawn point onto the point found by a
 * raycast. The drop ends when the effect reaches that point or runs out of distance.
 */
using UnityEngine;

// 直线
public class FlyAction_DropDown : FlyActionBase
{
    FlyAction.FlyParam _param;
    float _moveDisDelta;
    float _maxDis;
    const float _dropAngle = 0f;
    Vector3 _endPos;
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
        _maxDis = _param.Distance;
    }
    /// <summary>
    /// Unlike the base Start, this keeps the parent; the 90° pitch makes forward point down, and
    /// the ray checks 100 units on layer 18 only.
    /// </summary>
    public override void Start(GameObject fx)
    {
        fx.transform.position += Quaternion.Euler(0, 0, 0) * Vector3.up * 30f;
        fx.transform.rotation = Quaternion.Euler(90, 0, 0);
        RaycastHit _hit;
        if (Physics.Raycast(new Ray(fx.transform.position,Vector3.down), out _hit,100,1 << 18))
        {
            _endPos = _hit.point;
        }
    }
    public override float FlyUpdate(GameObject Fx)
    {
        _moveDisDelta = _param.Speed * Time.deltaTime;
        Fx.transform.position += Fx.transform.forward * _moveDisDelta;
        // A zero landing point means the ray hit nothing, so only the distance budget ends the
        // drop.
        if(_endPos != Vector3.zero && Fx.transform.position.y <= _endPos.y)
        {
            Fx.transform.position = _endPos;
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

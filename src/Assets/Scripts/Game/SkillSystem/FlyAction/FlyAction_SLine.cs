/*
 * Moves an effect from its start point toward a point ahead of the controlling transform while it
 * swings side to side in a sine wave. Init fixes the endpoints and picks a random swing side,
 * FlyUpdate advances one frame, and Reset restores the distance.
 */
using UnityEngine;

public class FlyAction_SLine : FlyActionBase
{
    protected FlyAction.FlyParam _param;
    protected float _maxDis;
    protected float _disXiShu;
    protected float _speedXishu;
    protected Vector3 _endPos;
    protected Vector3 _startPos;
    protected Transform _ctrlTrans;
    float _angle;
    protected Vector3 _dir;

    int randomDir;
    protected float _defaultSpeed = 16;
    protected float _defaultDis = 12;
    float _defaultAngle = 720;
    public FlyAction_SLine(Transform ctrlTrans)
    {
        _ctrlTrans = ctrlTrans;
        // The direction comes from the transform's forward axis when the object is built, not when
        // Init runs.
        _dir = _ctrlTrans.forward;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
        _maxDis = _param.Distance;
        _disXiShu = _param.Distance / _defaultDis;
        // For example, a Speed of 12 gives 360 degrees per second, so the 720-degree flight lasts
        // two seconds.
        _speedXishu = _param.Speed / _defaultDis;
        _startPos = _ctrlTrans.position;
        _startPos.y = 0.8f;
        _endPos = _ctrlTrans.position + _dir * _param.Distance;
        if (UnityEngine.Random.Range(0, 100) >50)
        {
            randomDir = 1;
        }
        else
        {
            randomDir = -1;
        }
        _endPos.y = 0.8f;
    }
    public override float FlyUpdate(GameObject Fx)
    {
        _angle += 360 * _speedXishu * Time.deltaTime;
        if (_angle >  _defaultAngle)
        {
            // Returning 0 signals that the flight is over.
            return 0;
        }

        Vector3 pos = Vector3.Lerp(_startPos, _endPos, _angle / _defaultAngle);

        Fx.transform.position = pos;
        float offsetValue = Mathf.Sin(_angle * Mathf.Deg2Rad);
        // Lerp(0, a, |sin|) times the sign of sin equals a·sin, which is a sideways swing of 3 ×
        // the distance factor.
        Vector3 temPos = new Vector3(randomDir * (offsetValue>0?1:-1) *Mathf.Lerp(0, 3 * _disXiShu,Mathf.Abs(offsetValue)), 0, 0);
        // The offset lies on the effect's own local x axis.
        pos = Fx.transform.TransformPoint(temPos);
        Fx.transform.position = pos;
        return _param.Distance;
    }
    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}

/*
 * Moves an effect between two points over a fixed time and lifts it on a sine arch, so its height
 * is zero at both ends and reaches the given height halfway. The three-argument FlyUpdate takes
 * fresh endpoints on each call, stores them and returns 1 while running. The override replays the
 * last stored endpoints and returns the parameter distance. Both overloads share one clock and
 * return 0 once it passes the duration.
 */
using UnityEngine;

public class FlyAction_CurveVertical : FlyActionBase
{
    protected FlyAction.FlyParam _param;
    protected float _maxDis;
    protected Vector3 _endPos;
    protected Vector3 _startPos;
    protected float _curTime;
    protected float _time;
    protected float _height;
    public FlyAction_CurveVertical(float time,float height)
    {
        _time = time;
        _height = height;
    }
    public override void Init(FlyAction.FlyParam param)
    {
        _param = param;
    }
    public float FlyUpdate(GameObject Fx, Vector3 startPos, Vector3 endPos)
    {
        _curTime += Time.deltaTime;
        _startPos = startPos;
        _endPos = endPos;
        if (_curTime > _time)
        {
            return 0;
        }

        Vector3 pos = Vector3.Lerp(_startPos, _endPos, _curTime / _time);

        Fx.transform.position = pos;
        float curA = Mathf.Sin(Mathf.Deg2Rad * Mathf.Lerp(0, 180, _curTime / _time));
        Vector3 temPos = new Vector3(0, curA * _height, 0);
        // Only yaw is kept, so the local offset (0, height, 0) maps to world up; time 1 and height
        // 2 lift the effect 2 units at 0.5 s.
        var rotation = Fx.transform.eulerAngles;
        Fx.transform.rotation = Quaternion.Euler(0, rotation.y, 0);
        pos = Fx.transform.TransformPoint(temPos);
        Fx.transform.position = pos;
        return 1;
    }

    public override float FlyUpdate(GameObject Fx)
    {
        _curTime += Time.deltaTime;
        if (_curTime > _time)
        {
            return 0;
        }

        Vector3 pos = Vector3.Lerp(_startPos, _endPos, _curTime / _time);

        Fx.transform.position = pos;
        float curA = Mathf.Sin(Mathf.Deg2Rad * Mathf.Lerp(0, 180, _curTime / _time));
        Vector3 temPos = new Vector3(0, curA*_height, 0);
        var rotation = Fx.transform.eulerAngles;
        Fx.transform.rotation = Quaternion.Euler(0, rotation.y, 0);
        pos = Fx.transform.TransformPoint(temPos);
        Fx.transform.position = pos;
        return _param.Distance;
    }
    public override void Reset()
    {
        _param.Distance = _maxDis;
    }
}

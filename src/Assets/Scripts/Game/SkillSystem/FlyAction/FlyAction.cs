/*
 * FlyParam holds speed and remaining distance; subclasses add a reflect count and lifetime, an
 * Euler angle, or a curve's angle, width and side. FlyActionStraight's Init keeps the param object
 * itself and its starting distance. Each FlyUpdate moves the effect forward by speed times frame
 * time, subtracts that from Distance and returns what remains, which can go below zero on the last
 * frame. Reset restores the starting distance.
 */
using UnityEngine;

//飞行参数与直线飞行
public static class FlyAction
{
    public class FlyParam
    {
        public float Speed;
        public float Distance;

        public FlyParam(float speed, float distance)
        {
            Speed = speed;
            Distance = distance;
        }
    }

    public class FlyParam_Reflect : FlyParam
    {
        public int remainCount;
        public float lifeTime;

        public FlyParam_Reflect(float speed, float distance, int remainCount, float lifeTime) : base(speed, distance)
        {
            this.remainCount = remainCount;
            this.lifeTime = lifeTime;
        }
    }

    public class FlyParam_DropFollow : FlyParam
    {
        public Vector3 Euler;

        public FlyParam_DropFollow(float speed, float distance, Vector3 euler) : base(speed, distance)
        {
            Euler = euler;
        }
    }

    public class FlyParam_CurveAngle : FlyParam
    {
        public float angle;
        public float width;
        public bool isLeft;

        public FlyParam_CurveAngle(float speed, float distance, float angle, float width, bool isLeft) : base(speed, distance)
        {
            this.angle = angle;
            this.width = width;
            this.isLeft = isLeft;
        }
    }

    // 直线
    public class FlyActionStraight : FlyActionBase
    {
        FlyParam _param;
        float _maxDis;

        public override void Init(FlyParam param)
        {
            _param = param;
            _maxDis = _param.Distance;
        }

        public override float FlyUpdate(GameObject Fx)
        {
            float delta = _param.Speed * Time.deltaTime;
            Fx.transform.position += Fx.transform.forward * delta;
            // Distance changes on the passed object, so one FlyParam given to two movers drains
            // for both; e.g. speed 10 at 0.02 s takes 5 to 4.8.
            _param.Distance -= delta;
            return _param.Distance;
        }

        public override void Reset()
        {
            _param.Distance = _maxDis;
        }
    }
}

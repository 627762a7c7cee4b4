/*
 * Abstract per-frame motion for a skill effect: Init configures it, Start detaches and levels it,
 * FlyUpdate moves it, and Reset restores its distance.
 */
using UnityEngine;

public abstract class FlyActionBase{

    public abstract void Init(FlyAction.FlyParam flyParam);

    public abstract float FlyUpdate(GameObject Fx);

    public abstract void Reset();

    public virtual void Start(GameObject fx)
    {
        fx.transform.parent = null;
        fx.transform.rotation = Quaternion.Euler(0, fx.transform.eulerAngles.y,0);
    }
}

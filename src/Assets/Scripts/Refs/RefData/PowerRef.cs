/*
 * Power upgrade rows. Each Id carries increments for size, range, damage, thrust, speed and
 * wealth, plus the gold cost of each. Get returns the row with that Id, or null.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PowerData
{
    public int Id;
    //增加的大小
    public float Size;
    //增加的范围
    public float Range;
    //增加的伤害
    public float Damage;
    //增加弹动范围
    public float Thrust;
    //增加的攻速
    public float Speed;
    //增加的财富
    public float Wealth;
    //大小升级消耗
    public int SizeGold;
    //范围升级消耗
    public int RangeGold;
    //伤害升级消耗
    public int DamageGold;
    //弹动范围升级消耗
    public int ThrustGold;
    //攻速升级消耗
    public int SpeedGold;
    //财富升级消耗
    public int WealthGold;
}

public class RefPowerList : BaseRefDataSingleton<RefPowerList, PowerData>
{
    protected override string AssetPath
    {
        get { return "Power"; }
    }

    public PowerData Get(int Id)
    {
        for (int i = 0; i < refList.Count; ++i)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }
        return null;
    }
}

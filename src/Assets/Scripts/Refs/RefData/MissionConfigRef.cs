/*
 * Mission configuration rows, holding mission type, parameters, monster ids, range, spawn times
 * and total hp. Get does a linear lookup and returns null when the Id is absent.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MissionConfigData
{
    public int Id;
    public int MissonType;
    public string MissionParam;
    public string MonsterIds;
    public int MaxRange;
    public string SpawnTime;
    public int TotalHp;
}

public class RefMissionConfigList : BaseRefDataSingleton<RefMissionConfigList, MissionConfigData>
{
    protected override string AssetPath
    {
        get { return "MissionConfig"; }
    }

    public MissionConfigData Get(int Id)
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

/*
 * A ScriptableObject of global tuning values, with a list of feature unlock levels that
 * GetFuncLimit searches by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//全局参数（Resources/ScriptableObjectData/global）
public class GlobalParams : ScriptableObject
{
    public string Channel;
    public int InitBladeCount;
    public float InitBladeSpeed;
    public float SpeedDownBuff;
    public int LotteryAdsTimes;
    public int UnlockEndLess;
    public float LevelDifficulty;
    public float LevelDifficultyPercent;
    public float EndlessAdd;
    public float EndlessLevelAdd;
    public int EndlessRewardGold;
    public List<FuncLimit> FuncLimits = new List<FuncLimit>();

    //功能解锁所需关卡
    public int GetFuncLimit(string name)
    {
        // Find returns the first match, so with duplicate names the earlier entry wins; an unknown
        // name gives level 0.
        FuncLimit limit = FuncLimits.Find(f => f.Name == name);
        return limit != null ? limit.Level : 0;
    }

    [Serializable]
    public class FuncLimit
    {
        public string Name;
        public int Level;
    }
}

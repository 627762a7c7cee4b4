using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomTool
{
    /// <summary>
    /// After each draw, Unity's global Random is reseeded from a rising counter. This also changes
    /// the sequence other UnityEngine.Random callers get.
    /// </summary>
    public static int Range(int min, int max)
    {
        int ret = UnityEngine.Random.Range(min, max);
        _seed++;
        _seed = _seed >= int.MaxValue ? 1000 : _seed;
        UnityEngine.Random.InitState(_seed);

        return ret;
    }

    /// <summary>
    /// 按照概率比较返回概率结果下标
    /// </summary>
    /// <param name="chanceArr">概率结果</param>
    /// <param name="totalDivisor">总数</param>
    /// <returns>概率结果下标</returns>
    public static int ReturnResultIndex(float[] chanceArr, int totalDivisor = 100)
    {
        // Calculate the result length
        int arrLength = chanceArr.Length;

        // Get a random number
        float rdm = Range(0.0f, totalDivisor) + 1;

        // Compare the random number to the propability intervalls
        for (int i = 0; i < arrLength; i++)
        {
            // Calculate the lower border
            float chanceSum1 = 0;
            for (int j = 0; j < i; j++)
            {
                chanceSum1 += chanceArr[j];
            }

            // Calculate the upper border         
            float chanceSum2 = 0;
            for (int k = 0; k < i + 1; k++)
            {
                chanceSum2 += chanceArr[k];
            }

            // Check if the random number is in the intervall
            if (rdm > chanceSum1 && rdm <= chanceSum2) return i;
        }

        // Something went wrong in the calculation
        return 0;
    }

    public static float Range(float min, float max)
    {
        float ret = UnityEngine.Random.Range(min, max);
        _seed++;
        _seed = _seed >= int.MaxValue ? 1000 : _seed;
        UnityEngine.Random.InitState(_seed);

        return ret;
    }
    /// <summary>
    /// The counter starts from a random value between 1000 and 1999.
    /// </summary>
    private static int _seed = UnityEngine.Random.Range(1000, 2000);

    /// <summary>
    /// 获取一个随机名字
    /// </summary>
    /// <returns></returns>
    public static string GetRandomName()
    {
        List<RefRandomName> nameList = BaseRefDataSingleton<RefRandomNameList>.Instance.refList;
        string nickname = "";
        do
        {
            // Picked names are removed, so names repeat only after Reset refills the list. Empty
            // names and the player's own nickname are skipped.
            if (nameList.Count == 0)
            {
                BaseRefDataSingleton<RefRandomNameList>.Instance.Reset();
            }
            int index = UnityEngine.Random.Range(0, nameList.Count);
            RefRandomName item = nameList[index];
            nickname = item.displayName;
            nameList.Remove(item);
        } while (string.IsNullOrEmpty(nickname) || nickname == GameDataManager.PlayerNickname);
        return nickname;
    }
}

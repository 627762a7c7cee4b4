/*
 * Lottery table rows, each holding a pool string of weighted reward ids. Random picks one entry of
 * a row's pool by weight and returns the matching reward row. GetByLotteryId gathers all rows that
 * share a pool id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LotteryData
{
    public int ID;  
    public int LotteryId;  //所属奖池id
    public string LotteryPool;   //奖池
    public float Chance;  //在奖池中出现的机率
}

public class RefLotteryList : BaseRefDataSingleton<RefLotteryList, LotteryData>
{
    protected override string AssetPath
    {
        get { return "Lottery"; }
    }

    public LotteryData Get(int ID)
    {
        for (int i = 0; i < refList.Count; ++i)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }
        return null;
    }

    public RewardData Random(LotteryData lottery)
    {
        // LotteryPool has the form "rewardId;weight|rewardId;weight". Each part is parsed with
        // ToInts, so a weight is read as an int.
        string[] lotterys = ValueParseTool.ToStrs(lottery.LotteryPool, '|');
        int count = lotterys.Length;
        

        //计算权重数组
        List<float> weis = new List<float>();
        for (int i = 0; i < count; i++)
        {
            int[] rs = ValueParseTool.ToInts(lotterys[i], ';');
            weis.Add(rs[1]);
        }
        int selectIndex = RandomTool.ReturnResultIndex(weis.ToArray(), 100);
        // The chosen entry is parsed again to get its reward id. The result is null if the reward
        // table has no row with that id.
        int selectID = ValueParseTool.ToInts(lotterys[selectIndex], ';')[0];

        return RefRewardList.Instance.Get(selectID);
    }

    public List<LotteryData> GetByLotteryId(int lotteryId)
    {
        // Builds a new list on each call, in table order.
        List<LotteryData> list = new List<LotteryData>();
        for (int i = 0, imax = refList.Count; i < imax; i++)
        {
            if (refList[i].LotteryId == lotteryId)
            {
                list.Add(refList[i]);
            }
        }

        return list;
    }
}

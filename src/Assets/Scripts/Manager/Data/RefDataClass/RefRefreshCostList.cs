/*
 * Loads the refresh cost table and returns the crystal cost for a given refresh count by exact
 * match on Times.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefRefreshCostList : BaseRefDataSingleton<RefRefreshCostList>
{
    public void InitLogout()
    {
        refList.Clear();
        tempRef = null;
    }

    private RefRefreshCost tempRef;
    protected override string AssetPath { get { return "refRefreshCostList"; } }

    public List<RefRefreshCost> refList = new List<RefRefreshCost>();

    protected override void Add(string dt)
    {
        // A parse error is not caught and propagates out of Add.
        RefRefreshCost[] list = JsonConvert.DeserializeObject<RefRefreshCost[]>(dt);
        refList.AddRange(list);

    }

    /// <summary>
    /// 获得金币刷新需要的水晶数量
    /// </summary>
    /// <param name="_times"></param>
    /// <returns></returns>
    public int GetNormalTradeRefreshCost(int _times)
    {
        // Returns the first row whose Times equals _times. -1 means no row, so counts past the
        // table's last Times also give -1 and not the highest cost.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].Times == _times)
            {
                return refList[i].NormalTradeRefreshCost;
            }
        }
        return -1;
    }
}

public class RefRefreshCost
{
    public int Id;
    public int Times;
    public int NormalTradeRefreshCost;
}

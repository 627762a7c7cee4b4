/*
 * Loads recharge rows from JSON into refList, appending on each Add call and clearing on
 * InitLogout. There is no lookup method here, so refList is read directly.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefReChargeList : BaseRefDataSingleton<RefReChargeList>
{
    public void InitLogout()
    {
        refList.Clear();
        tempRef = null;
    }

    private RefRecharge tempRef;
    protected override string AssetPath { get { return "refReChargeList"; } }

    public List<RefRecharge> refList = new List<RefRecharge>();

    protected override void Add(string dt)
    {
        // There is no try/catch here, so a parse error propagates out of Add.
        RefRecharge[] list = JsonConvert.DeserializeObject<RefRecharge[]>(dt);
        refList.AddRange(list);

    }
}

public class RefRecharge
{
    public int Id;
    public int RechargeId;
    public int RechargeRmb;
    public string RechargeName;
    public int RechargeFirstExtraCrystal;
    public int RechargeExtraCrystal;
    public string RechargeFirstDes;
    public string RechargeDes;//充值描述
}

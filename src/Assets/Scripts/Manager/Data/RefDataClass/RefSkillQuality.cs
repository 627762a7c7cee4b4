/*
 * Loads skill quality rows. Each row maps a usage count to a cooldown rate level through its
 * semicolon-separated QualityNum thresholds.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

using System;
public class RefSkillQualityDataList: BaseRefDataSingleton<RefSkillQualityDataList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "SkillQuality_List"; } }

    public List<RefSkillQuality> refList = new List<RefSkillQuality>();

    protected override void Add(string dt)
    {
        try
        {
            RefSkillQuality[] list = JsonConvert.DeserializeObject<RefSkillQuality[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }
}


[System.Serializable]
public class RefSkillQuality
{
    public int Id;
    public int QualityId;
    public int QualityValue;
    public int QualityInterval;
    public int QualityWeekInterval;
    
    public string QualityNum;
    public string QualityGemConsume;

    /// <summary>
    /// 根据使用次数，获得冷却倍率
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    public int GetCDRateByUsedTimes(int times) {
        // numList is built from QualityNum with ';' as the separator, and it is rebuilt on every
        // call.
        List<int> numList = CommonFunction.ConvertStringToListInt(QualityNum, ';');
        if (numList.Count > 0) {
            // Thresholds are checked from the last down to index 1, and index 0 is never compared,
            // so any count below numList[1] gives 10. For thresholds 0;5;10, times 7 returns 11
            // and times 12 returns 12.
            for (int i = numList.Count - 1; i > 0; i--) {
                if (times >= numList[i]) {
                    return 10 + i;
                }
            }
        }
        return 10;
    }
}

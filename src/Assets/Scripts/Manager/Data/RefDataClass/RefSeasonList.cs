/*
 * Loads season rows and finds a season either by its id or as the one active on a given date.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class RefSeasonList: BaseRefDataSingleton<RefSeasonList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "refSeason"; } }

    public List<RefSeason> refList = new List<RefSeason>();

    protected override void Add(string dt)
    {
        // No try/catch here, so bad JSON throws out of Add.
        RefSeason[] list = JsonConvert.DeserializeObject<RefSeason[]>(dt);
        refList.AddRange(list);
    }
    
    public RefSeason GetRefSeasonBySeasonId(int _seasonId)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].SeasonId == _seasonId)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获得本服务器开启的赛季
    /// </summary>
    /// <param name="_date"></param>
    /// <returns></returns>
    public RefSeason GetThisSeasonByServerTime(DateTime _date)
    {
        // Dates are reduced to yyyyMMdd integers, which equals year*10000 + month*100 + day. Later
        // days give larger numbers and the time of day is ignored.
        var nowTime = int.Parse(_date.ToString("yyyyMMdd"));
        for (int i = 0; i < refList.Count; i++)
        {
            var refConfig = refList[i];
            if (refConfig != null)
            {
                // StartTime and EndTime are parsed with Convert.ToDateTime under the current
                // culture. Text it cannot read throws FormatException, which is not caught here.
                var refStartTime = int.Parse(Convert.ToDateTime(refConfig.StartTime).ToString("yyyyMMdd"));
                if (refStartTime <= nowTime)
                {
                    var refEndTime = int.Parse(Convert.ToDateTime(refConfig.EndTime).ToString("yyyyMMdd"));
                    // The start day is inclusive and the end day exclusive, so on its EndTime day
                    // a season no longer matches. The first qualifying row wins.
                    if (nowTime < refEndTime)
                    {
                        return refConfig;
                    }
                }
            }
        }

        return null;
    }
}
[System.Serializable]
public class RefSeason
{
    public int SeasonId;
    public string StartTime;
    public string EndTime;
    public string SeasonName;
}

/*
 * Holds the medal table loaded from JSON and answers three kinds of lookup on it: by a rank value
 * that falls inside a medal's startTK–endTK span, by exact itemId, and as a flattened reward list
 * for an itemId window. Add appends each deserialized batch to refList and InitLogout empties it,
 * so loading twice without a clear duplicates every medal. GetRefMedalListByLvl turns each medal's
 * semicolon-separated normal and VIP reward strings into one RefMedalClass per entry, and tags the
 * VIP entries with isVip 1.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


public class RefMedalList : BaseRefDataSingleton<RefMedalList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "Medal_List"; } }

    public List<RefMedal> refList = new List<RefMedal>();
    
    /// <summary>
    /// No try/catch here, so malformed JSON throws out of Add and refList keeps what it had.
    /// </summary>
    protected override void Add(string dt)
    {
        RefMedal[] list = JsonConvert.DeserializeObject<RefMedal[]>(dt);
        refList.AddRange(list);
    }
    
    /// <summary>
    /// 通过段位等级获得勋章信息
    /// </summary>
    /// <param name="_rankLvl"></param>
    /// <returns></returns>
    public RefMedal GetRefMedalByRankLvl(int _rankLvl)
    {
        // Both bounds are inclusive, and the first medal in load order whose span holds _rankLvl
        // wins. Null means no span covers the value.
        foreach (RefMedal r in refList)
        {
            if (r.startTK <= _rankLvl && r.endTK >= _rankLvl)
            {
                return r;
            }
        }
        return null;
    }

    public RefMedal GetRefMedalByLvl(int _lvl)
    {
        foreach (RefMedal r in refList)
        {
            // Exact itemId match. The first one loaded wins and null means absent.
            if (r.itemId == _lvl)
            {
                return r;
            }
        }
        return null;
    }

    public List<RefMedalClass> GetRefMedalListByLvl(int _minLvl, int _maxLvl)
    {
        List<RefMedalClass> returnList = new List<RefMedalClass>();
        foreach (RefMedal r in refList)
        {
            // The lower bound is exclusive and the upper inclusive: with _minLvl 2 and _maxLvl 5,
            // medals 3, 4 and 5 are included.
            if (r.itemId > _minLvl && r.itemId <= _maxLvl)
            {
                if (!string.IsNullOrEmpty(r.rewards))
                {
                    // Split keeps empty parts, so "a;b;" yields three entries and the last has
                    // empty rewards.
                    string[] rewars = r.rewards.Split(';');
                    foreach (string s in rewars)
                    {
                        RefMedalClass t = new RefMedalClass();
                        t.itemId = r.itemId;
                        t.rewards = s;
                        t.isVip = 0;
                        // The whole runeData string of the medal is copied onto every split entry.
                        // It is not split alongside rewards.
                        t.runeData = r.runeData;
                        
                        returnList.Add(t);
                    }
                }

                if (!string.IsNullOrEmpty(r.vipRewards))
                {
                    string[] rewars = r.vipRewards.Split(';');
                    foreach (string s in rewars)
                    {
                        RefMedalClass t = new RefMedalClass();
                        t.itemId = r.itemId;
                        t.rewards = s;
                        t.isVip = 1;
                        t.runeData = r.vipRuneData;
                        returnList.Add(t);
                    }
                }
            }
        }

        return returnList;
    }
}

[System.Serializable]
public class RefMedal
{
    public int itemId;//段位id
    public string displayName;//段位名称
    public string description;//段位描述
    public int startTK;//段位起始ID
    public int endTK;//段位结束ID
    public string rewards;//段位默认奖励
    public string runeData;//默认奖励刻印数据字符串
    public string vipRewards;//段位VIP奖励
    public string vipRuneData;//VIP奖励刻印数据字符串
}

[System.Serializable]
public class RefMedalClass
{
    public int itemId;//段位id
    /// <summary>
    /// 0 for entries built from rewards, 1 for entries built from vipRewards.
    /// </summary>
    public int isVip;
    public string rewards;
    public string runeData;
}

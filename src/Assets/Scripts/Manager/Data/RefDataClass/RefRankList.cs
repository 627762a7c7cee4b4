/*
 * Loads the Rank_List rows as RefNewRank, maps a player rank value to its row, and finds a row by
 * itemId. Add appends and InitLogout clears. The three RefRank-returning methods return null for
 * every input, and this class never fills a RefRank.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefRankList : BaseRefDataSingleton<RefRankList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "Rank_List"; } }

    public List<RefNewRank> refList = new List<RefNewRank>();

    protected override void Add(string dt)
    {
        try
        {
            RefNewRank[] list = JsonConvert.DeserializeObject<RefNewRank[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }
    
    public RefNewRank GetCurrRank(int _playerRank)
    {
        // Any value of 500 or more returns the last loaded row without checking ranges. refList
        // must be non-empty here, or the index is out of range.
        if (_playerRank >= 500)
        {
            return refList[refList.Count - 1];
        }
        foreach (RefNewRank r in refList)
        {
            // lessExp is inclusive and upExp exclusive. With rows 0–100 and 100–200, a value of
            // 100 falls in the second row and 99 in the first. A value below every lessExp returns
            // null.
            if (r.lessExp <= _playerRank && r.upExp > _playerRank)
            {
                return r;
            }
        }
        return null;
    }

    /// <summary>
    /// Exact itemId match, first loaded wins, null when absent.
    /// </summary>
    public RefNewRank GetNewRankByItemId(int _itemId)
    {
        foreach (RefNewRank r in refList)
        {
            if (r.itemId == _itemId)
            {
                return r;
            }
        }
        return null;
    }
    
    public RefRank GetCurRank(int _curRank)
    {
        return null;
    }

    public RefRank GetCurLevelRank(int _curLvlRank)
    {
        return null;
    }

    public List<RefRank> GetLvlRankList()
    {
        return null;
    }
}
[System.Serializable]
public class RefRank
{
    public int itemId;//排位ID
    public int levelRank;//排位等级
    public int smallLvlRank;//小段位
    public int firstScore;//第一局计算分数
    public int secondScore; //第二局计算分数
    public int thirdScore;  //第三局计算分数
    public int curStarCount;  //排位所需星数
    public int starCount;  //小段位星数
    public int enableProtectScore;//开启保星卡   
    public int updateProtectScore; //晋级保星卡
    public int addStarRank;       //开启连胜所需排位
    public int deletStarRank;      //移除连胜所需排位
    public string displayName;//排位名称
    public string lvlStarRank;  //小段位显示星数
    public string rankIconName;  //段位icon
    public string bigRankIcon;  //段位大图
    public string description;//排位描述	
    public string rankRewards;
    public string rankSeasonNewRank = "";//排位赛初始段位
}

[System.Serializable]
public class RefNewRank : RefPlayerRankItem
{
    public int itemId;
    public string displayName;
    public string description;
    public string chinese2;
    public int lessExp;
    public int upExp;
    public string icon;

    /// <summary>
    /// Returns an empty string whatever the row's fields hold.
    /// </summary>
    public string GetName()
    {
        return "";
    }

}

/*
 * Loads the level table, groups its rows by chapter in table order so a level can be found by
 * chapter and position, and rolls weighted drop rewards. OnLoaded builds the chapter dictionary
 * that GetChapterCount, GetLevelCount, Get(chapter, level) and GetChapterRewards read. Until
 * loading has run, those methods return zero, empty or null. Loading also records LastLevel. When
 * the save is flagged as cleared but the current level is below LastLevel, it clears the flag and
 * moves the current level to the first level of the next chapter. GetReward reads two config
 * strings: DropCount decides how many rewards to give, and DropReward lists weighted id ranges to
 * draw them from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LevelData
{
    public int Id;
    public int Chapter;
    public int Level;
    public string Name;
    public string Icon;
    public string ResName;
    public string GameEvent;
    public string ShowReward;
    public string DropReward;
    public string DropCount;
    public string RoleStartPos;
    public string CamStartPos;
    public string PassReward;  //通关奖励
    public float BattleExp;
    public int Exp;
    public float LevelDifficultyIncrease;  //关卡增加的难度系数 怪物生命统一增加
    public float LevelDifficultyIncreaseDmg;  //关卡增加的难度系数 玩家受到伤害统一增加
    public int MaxLevel;
    public string Type;

    public string ChapterIconName
    {
        get
        {
            // Takes the part of ResName before the first underscore, e.g. "ch3_forest" gives
            // "ch3". ResName must contain an underscore, because otherwise IndexOf gives -1 and
            // Substring throws.
            return ResName.Substring(0, ResName.IndexOf('_'));
        }
    }
}

public class RefLevelList : BaseRefDataSingleton<RefLevelList, LevelData>
{
    protected override string AssetPath
    {
        get { return "Level"; }
    }

    /// <summary>
    /// Scans the rows in order and returns the first one with this Id, or null if there is none.
    /// </summary>
    public LevelData Get(int Id)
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

    /// <summary>
    /// Id of the last row, in table order, whose Id is nonzero. It is set only in OnLoaded.
    /// </summary>
    public int LastLevel
    {
        get;
        private set;
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
        // Cleared before rebuilding so that a reload does not append the same rows to each chapter
        // list again.
        m_dic.Clear();
        for (int i = 0; i < refList.Count; i++)
        {
            var item = refList[i];
            // Rows with Id 0 join no chapter and do not affect LastLevel.
            if (item.Id != 0)
            {
                if (!m_dic.ContainsKey(item.Chapter))
                {
                    m_dic.Add(item.Chapter, new List<LevelData>());
                }
                // Each chapter list keeps table order, so Get(chapter, n) returns the nth row of
                // that chapter, not the row whose Level field is n.
                m_dic[item.Chapter].Add(item);
                LastLevel = item.Id;
            }
        }

        // Example: a cleared save at level 12 in chapter 2 looks up Get(3, 1). If chapter 3
        // exists, CurrentLevel becomes the larger of 12 and that row's Id. If it does not exist,
        // CurrentLevel stays the same but GameClear is still reset.
        if (GameDataManager.GameClear && GameDataManager.CurrentLevel < LastLevel)
        {
            GameDataManager.GameClear = false;
            var level = RefLevelList.Instance.Get((GameDataManager.CurrentLevel));
            level = RefLevelList.Instance.Get(level.Chapter + 1, 1);
            if (level != null)
                GameDataManager.CurrentLevel = Mathf.Max(GameDataManager.CurrentLevel, level.Id);
        }
    }

    /// <summary>
    /// Maps a chapter number to its levels in table order. Only OnLoaded fills it.
    /// </summary>
    private Dictionary<int, List<LevelData>> m_dic = new Dictionary<int, List<LevelData>>();

  
    public int GetChapterCount()
    {
        return m_dic.Keys.Count;
    }

    public int GetLevelCount(int chapter)
    {
        if (m_dic.ContainsKey(chapter))
        {
            return m_dic[chapter].Count;
        }
        return 0;
    }

    /// <summary>
    /// The level argument is 1-based. A level below 1 or above the chapter's count, or an unknown
    /// chapter, returns null.
    /// </summary>
    public LevelData Get(int chapter, int level)
    {
        if (level < 1 || !m_dic.ContainsKey(chapter) || level > m_dic[chapter].Count)
        {
            return null;
        }
        return m_dic[chapter][level - 1];
    }

    public List<int> GetReward(int levelId)
    {
        List<int> rewards = new List<int>();
        var levelData = Get(levelId);
        if (levelData != null && !string.IsNullOrEmpty(levelData.DropReward))
        {
            // Each DropCount entry is "count;weight". For example, "1;70|2;30" gives a total
            // weight of 100. A roll of 85 leaves 15 after the first entry and -15 after the
            // second, so 2 rewards are drawn.
            var dropCountArray = ValueParseTool.ToStrs(levelData.DropCount, '|');
            int len = dropCountArray.Length;
            int totalWeight = 0;
            int[] counts = new int[len];
            int[] weights = new int[len];
            for (int i = 0; i < len; i++)
            {
                var countWeight = dropCountArray[i].Split(';');
                counts[i] = ValueParseTool.ToInt(countWeight[0]);
                weights[i] = ValueParseTool.ToInt(countWeight[1]);
                totalWeight += weights[i];
            }
            int weightIndex = RandomTool.Range(0, totalWeight);
            // If the subtraction loop never goes below zero, index stays 0 and the first count is
            // used.
            int index = 0;
            for (int i = 0; i < len; i++)
            {
                weightIndex -= weights[i];
                if (weightIndex < 0)
                {
                    index = i;
                    break;
                }
            }
            int count = counts[index];

            List<int> rewardIds = new List<int>();
            // Each DropReward group is "min_max_weight". A group is picked by weight in the same
            // way as the count, then one id is picked uniformly from min to max inclusive.
            var rs = levelData.DropReward.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            var rangeGroups = new List<int[]>();
            var totalPoolCount = 0;
            foreach (var item in rs)
            {
                var result = ValueParseTool.ToInts(item, '_');
                totalPoolCount += result[2];
                rangeGroups.Add(result);
            }

            for (int i = 0; i < count; i++)
            {
                // The candidate list is rebuilt for every draw, so the same id can appear in
                // rewards more than once.
                rewardIds.Clear();
                int poolIndex = RandomTool.Range(0, totalPoolCount);
                foreach (var item in rangeGroups)
                {
                    poolIndex -= item[2];
                    if (poolIndex < 0)
                    {
                        for (int j = item[0]; j <= item[1]; ++j)
                        {
                            rewardIds.Add(j);
                        }
                        break;
                    }
                }

                if (rewardIds.Count > 0)
                {
                    int id = rewardIds[RandomTool.Range(0, rewardIds.Count)];
                    rewards.Add(id);
                    rewardIds.Remove(id);
                }
                else
                {
                    // Reached when no group was selected or the chosen range is empty (min greater
                    // than max). That draw adds nothing.
                    DebugGame.LogError("奖励池的数量不足");
                }
            }
        }
        return rewards;
    }

    /// <summary>
    /// Joins the ShowReward entries of every level in the chapter through AddIntRanges, with ';'
    /// between entries and '_' inside them. An unknown chapter yields an empty list.
    /// </summary>
    public List<int> GetChapterRewards(int chapter)
    {
        List<int> list = new List<int>();
        if (m_dic.ContainsKey(chapter))
        {
            foreach (var level in m_dic[chapter])
            {
                ValueParseTool.AddIntRanges(ref list, level.ShowReward, ';', '_');
            }
        }
        return list;
    }
}

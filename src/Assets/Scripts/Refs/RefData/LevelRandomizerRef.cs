/*
 * Holds level randomizer rows whose columns L1 to L15 name a game event for each level slot, and
 * picks a row for a chapter. GetByChapter chooses uniformly among the rows of that chapter. If the
 * chapter has none, it chooses among the Chapter 0 rows collected at load. GetEventId then turns
 * one slot into an event id. A nonzero configured id must exist in the event table, while a zero
 * value asks the event table for a random event of the chapter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LevelRandomizerData
{
    public int ID;
    public int Chapter;
    public string L1;
    public string L2;
    public string L3;
    public string L4;
    public string L5;
    public string L6;
    public string L7;
    public string L8;
    public string L9;
    public string L10;
    public string L11;
    public string L12;
    public string L13;
    public string L14;
    public string L15;


    /// <summary>
    /// Scratch fields that every GetEventId call overwrites. The result never depends on an earlier
    /// call.
    /// </summary>
    private string levelEventStr;
    private int levelEventId;

    /// <summary>
    /// Maps level 1 to 15 onto L1 to L15. Any other level counts as an empty slot and returns 0.
    /// </summary>
    public int GetEventId(int chapter, int level)
    {
        if (level == 1)
        {
            levelEventStr = L1;
        }
        else if (level == 2)
        {
            levelEventStr = L2;
        }
        else if (level == 3)
        {
            levelEventStr = L3;
        }
        else if (level == 4)
        {
            levelEventStr = L4;
        }
        else if (level == 5)
        {
            levelEventStr = L5;
        }
        else if (level == 6)
        {
            levelEventStr = L6;
        }
        else if (level == 7)
        {
            levelEventStr = L7;
        }
        else if (level == 8)
        {
            levelEventStr = L8;
        }
        else if (level == 9)
        {
            levelEventStr = L9;
        }
        else if (level == 10)
        {
            levelEventStr = L10;
        }
        else if (level == 11)
        {
            levelEventStr = L11;
        }
        else if (level == 12)
        {
            levelEventStr = L12;
        }
        else if (level == 13)
        {
            levelEventStr = L13;
        }
        else if (level == 14)
        {
            levelEventStr = L14;
        }
        else if (level == 15)
        {
            levelEventStr = L15;
        }
        else
        {
            levelEventStr = string.Empty;
        }
        // An empty slot gives 0, meaning no event. A value that ToInt parses to 0 gives a random
        // event for the chapter. Any other id is returned only if RefGameEventList has it,
        // otherwise 0.
        if (!string.IsNullOrEmpty(levelEventStr))
        {
            levelEventId = ValueParseTool.ToInt(levelEventStr);
            if (levelEventId == 0)
            {
                levelEventId = RefGameEventList.Instance.Random(chapter);
            }
            else
            {
                if (RefGameEventList.Instance.Get(levelEventId) == null)
                {
                    return 0;
                }
            }
        }
        else
        {
            levelEventId = 0;
        }

        return levelEventId;
    }

}

public class RefLevelRandomizerList : BaseRefDataSingleton<RefLevelRandomizerList, LevelRandomizerData>
{
    protected override string AssetPath
    {
        get { return "LevelRandomizer"; }
    }

    public LevelRandomizerData Get(int ID)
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

    private List<LevelRandomizerData> normal = new List<LevelRandomizerData>();
    private List<LevelRandomizerData> temp = new List<LevelRandomizerData>();
    protected override void OnLoaded()
    {
        // Collects the Chapter 0 rows as the fallback pool for chapters that have no rows of their
        // own.
        normal.Clear();
        foreach (var item in refList)
        {
            if (item.Chapter == 0)
            {
                normal.Add(item);
            }
        }
    }

    public LevelRandomizerData GetByChapter(int chapter)
    {
        // temp is reused on every call. The final pick indexes temp directly, so there must be at
        // least one row of the chapter or one Chapter 0 row.
        temp.Clear();
        foreach (var item in refList)
        {
            if (item.Chapter == chapter)
            {
                temp.Add(item);
            }
        }
        if (temp.Count == 0)
        {
            temp.AddRange(normal);
        }
        return temp[RandomTool.Range(0, temp.Count)];
    }
}

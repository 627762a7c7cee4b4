/*
 * Task rows with localized text and a Value string that holds a target number, optionally followed
 * by '|' and a condition. ParseValue must run before Num, Condition or RewardPoints are read,
 * since they keep their defaults until then.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class TaskData
{
    public int Id;
    public string Name;
    public string English;
    public string Traditional;
    public string Desc;
    public string DescEnglish;
    public string DescTraditional;
    public int Group;
    public int Type;
    public string Value;  //int值|条件，例如 要求value为1，但是value经常需要进一步细化条件，那么条件就由|进行分割
    public string Rewards;
    public int sortNum;

    public string GetName()
    {
        string name = "";

        if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
        {
            name = Name;
        }
        else if (GameDataManager.SystemLanguage == "English")
        {
            name = English;
        }
        else if (GameDataManager.SystemLanguage == "Chinese2")
        {
            name = Traditional;
        }
        else
        {
            name = Name;
        }
        return name;

    }

    public string GetDesc()
    {
        string description = "";
        if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
        {
            description = Desc;
        }
        else if (GameDataManager.SystemLanguage == "English")
        {
            description = DescEnglish;
        }
        else if (GameDataManager.SystemLanguage == "Chinese2")
        {
            description = DescTraditional;
        }
        else
        {
            description = Desc;
        }
        // Value split on '|' fills the placeholders. Example: "3|boss" sets {0} to "3" and {1} to
        // "boss".
        return string.Format(description, Value.Split('|'));
    }

    public string Condition
    {
        get;
        private set;
    }

    public int Num
    {
        get;
        private set;
    }

    public void ParseValue()
    {
        // Example: "5|fire" gives Num 5 and Condition "fire", while "5" gives Condition "".
        // int.Parse throws if the part before '|' is not an integer.
        string value = Value.Contains("|") ? Value.Substring(0, Value.IndexOf("|")) : Value;
        Num = int.Parse(value);
        if (value.Length < Value.Length)
        {
            Condition = Value.Substring(value.Length + 1);
        }
        else
        {
            Condition = string.Empty;
        }
       // Only groups 2 and below parse Rewards, which must then be a plain integer. Other groups
       // keep RewardPoints at 0.
       if (Group <= 2)
        {
            RewardPoints = int.Parse(Rewards);
        }
    }

    public int RewardPoints
    {
        get;
        private set;
    }

}

/*
 * Talent effect rows with localized titles and descriptions. The description's number is derived
 * from the talent level.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class TalentEffectData
{
    public int ID;
    public int UnlockLv ;
    public int Quality;
    public int Chance;
    public int MaxLv;
    public int BaseValue;
    public int Upgarde;
    public string Title;
    public string Title_enUS;
    public string Title_zhTW;
    public string Description;
    public string Description_enUS;
    public string Description_zhTW;

    public string GetName()
    {
        // English returns Title_enUS, and every other language returns Title.
        if (GameDataManager.SystemLanguage == "English") return Title_enUS;
        return Title;
    }

    public string GetDescription(params object[] args)
    {
        if (GameDataManager.SystemLanguage == "English") return string.Format(Description_enUS, args);
        else return string.Format(Description, args);
    }

    public string GetDescriptionByLevel(int lv)
    {
        // Value is BaseValue + (lv - 1) * Upgarde. Example: base 10, step 5, level 3 gives 20,
        // formatted into {0}.
        return GetDescription((lv - 1) * Upgarde + BaseValue);
    }

}

public class RefTalentEffectList : BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>
{
    protected override string AssetPath
    {
        get { return "TalentEffect"; }
    }

    public TalentEffectData Get(int ID)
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
}

/*
 * Endless-mode panel that offers one passive per toggle item. The player picks up to three, or
 * more after a rewarded ad, and the picks then go to the confirm panel. Opening the panel pauses
 * the game and sets MissionPause. _showCount counts pending offers, so after each confirm
 * CheckPassiveItem reopens the panel until none remain. The offer for a level tier is saved in
 * GameDataManager.EndlessChoosen, so reopening the same tier shows the same passives. Every tier
 * calculation casts the mode to GameModeEndless, so that mode must be active.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NineSkillsPanel : SkillPanelBase
{
    public GameObject GetBtn;
    public TextMeshProUGUI GetBtn_Txt;
    public GameObject GetBtn_Count;
    public TextMeshProUGUI GetBtn_Count_Txt;
    public GameObject GetMoreChanceBtn;
    public TextMeshProUGUI GetMoreChanceBtn_Txt;

    public List<SkillToggleItem> skillToggleItems;

    public const int MaxVideoNum = 1;//最大广告获取被动

    /// <summary>
    /// Pending offers: each OnOpen adds to it and each CheckPassiveItem removes one.
    /// </summary>
    private int _showCount = 0;

    private int maxChosenNum = 3;
    private List<SkillToggleItem> skillChosenToggleItems = new List<SkillToggleItem>();
    private int nowVideoNum = MaxVideoNum;

    public void OnOpen(int showCount)
    {
        base.OnOpen(isNeedShow: false);

        _showCount += showCount;

        // Limits reset on every open, so an extra pick bought with an ad only applies to the
        // current offer.
        maxChosenNum = 3;
        nowVideoNum = MaxVideoNum;

        SkillConfirmPanel = GameModeManager.Instance.UIFightBase.SkillPanel.SkillConfirmPanel;

        CommonFunction.SetButtonClick(GetBtn, AllGetBtnClick);
        CommonFunction.SetButtonClick(GetMoreChanceBtn, GetMoreClick);

        RefreshData();

        Time.timeScale = 0f;
        GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionPause);


        if (_showCount > 0)
        {
            ShowItem(true);
        }
        else
        {
            ShowItem(false);
        }
    }

    public override void CheckPassiveItem()
    {
        _showCount--;

        if (_showCount > 0)
        {
            OnOpen(0);
        }
        else
        {
            ShowItem(false);
        }
    }

    private void RefreshData()
    {
        GetBtn_Count_Txt.text = $"{BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2154)} {skillChosenToggleItems.Count}/{maxChosenNum}";
        // Tier maths uses integer division. With EndlessLevel 25 and one pending offer, (24 / 10)
        // + 1 - 1 = 2, shown as 2 * 10 + 1 = 21. A negative tier is clamped to 0 and shown as 1.
        TitleTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2176, Mathf.Max(0, ((GameModeManager.Instance.GameMode as GameModeEndless).EndlessLevel - 1) / 10 + 1 - _showCount) * 10 + 1);
        GetBtn_Txt.text = $"{BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1108)}";
        TitleDescTxt.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2152), maxChosenNum);

        // The confirm button appears only when the selection is full; otherwise the count label
        // shows.
        CommonFunction.SetObjActive(GetBtn, skillChosenToggleItems.Count >= maxChosenNum);
        CommonFunction.SetObjActive(GetBtn_Count, skillChosenToggleItems.Count < maxChosenNum);

        CommonFunction.SetObjActive(GetMoreChanceBtn, nowVideoNum > 0);
        GetMoreChanceBtn_Txt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2153);
    }

    public void AllGetBtnClick(GameObject go)
    {
        gameObject.SetActive(false);

        List<PassiveData> outPassiveDatas = new List<PassiveData>(); //被动数据
        for (int i = 0; i < skillChosenToggleItems.Count; i++)
        {
            outPassiveDatas.Add(skillChosenToggleItems[i].Dt);
        }

        skillChosenToggleItems.Clear();

        // This passes the tier one above the title's tier: with EndlessLevel 25 and one pending
        // offer it passes 3.
        SkillConfirmPanel.OnOpen(this, outPassiveDatas, (((GameModeManager.Instance.GameMode as GameModeEndless).EndlessLevel - 1) / 10 + 1) - _showCount + 1);
    }

    public void GetMoreClick(GameObject go)
    {
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Combat_StartingAbility, delegate ()
        {
            nowVideoNum--;
            // Each ad adds one pick but never more than the number of toggle items; with
            // MaxVideoNum at 1, the button hides after one ad.
            maxChosenNum = Mathf.Clamp(maxChosenNum + 1, 1, skillToggleItems.Count);
            RefreshData();
        }
        );
    }

    public override PassiveData[] GetPassives(int resultCount = 3)
    {
        // This is the same tier as the title, and it decides whether the saved offer can be
        // reused.
        var level = ((GameModeManager.Instance.GameMode as GameModeEndless).EndlessLevel - 1) / 10 + 1 - _showCount;

        PassiveData[] result = new PassiveData[resultCount];

        if (!string.IsNullOrEmpty(GameDataManager.EndlessChoosen))
        {
            SkillChooseData data = JsonUtility.FromJson<SkillChooseData>(GameDataManager.EndlessChoosen);

            // Saved passives are reused only when both the tier and the count match; a mismatch or
            // a missing save rolls a new random set and overwrites the save.
            if (level == data.Level)
            {
                string[] chosens = ValueParseTool.ToStrs(data.Passives, '|');

                if (chosens.Length == resultCount)
                {
                    for (int i = 0; i < resultCount; i++)
                    {
                        result[i] = RefPassiveDataList.Instance.Get(chosens[i]);
                    }
                }
                else
                {
                    SkillChooseData temp = new SkillChooseData();
                    result = GetRandomPassives(resultCount);

                    temp.Passives = GetChoosenStr(result);
                    temp.Level = level;
                    GameDataManager.EndlessChoosen = JsonUtility.ToJson(temp);
                }
            }
            else
            {
                SkillChooseData temp = new SkillChooseData();
                result = GetRandomPassives(resultCount);

                temp.Passives = GetChoosenStr(result);
                temp.Level = level;
                GameDataManager.EndlessChoosen = JsonUtility.ToJson(temp);
            }
        }
        else
        {
            SkillChooseData temp = new SkillChooseData();
            result = GetRandomPassives(resultCount);

            temp.Passives = GetChoosenStr(result);
            temp.Level = level;
            GameDataManager.EndlessChoosen = JsonUtility.ToJson(temp);
        }

        return result;
    }

    public override void ShowItem(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);

            // One passive is requested per toggle item, so datas lines up with skillToggleItems by
            // index.
            PassiveData[] datas = GetPassives(skillToggleItems.Count);

            for (int i = 0; i < skillToggleItems.Count; i++)
            {
                skillToggleItems[i].Init(datas[i], this);
            }
        }
        else
        {
            Close();
        }
    }

    public bool SetChosen(SkillToggleItem stItem)
    {
        // Clicking an already chosen item deselects it and returns false, so its check mark is
        // hidden.
        if (skillChosenToggleItems.Contains(stItem))
        {
            skillChosenToggleItems.Remove(stItem);
            RefreshData();

            return false;
        }

        // When the selection is full, new picks are rejected and nothing changes.
        if (skillChosenToggleItems.Count >= maxChosenNum)//不满足
        {
            return false;
        }

        skillChosenToggleItems.Add(stItem);
        RefreshData();

        return true;
    }
}

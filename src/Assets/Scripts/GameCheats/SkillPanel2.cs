/*
 * Offers a choice of three passives and caches their ids as a '|'-joined string with no level
 * attached, so the same three come back until the cache is replaced. A reward video grants all
 * three by queueing them in the confirm panel.
 */
using UnityEngine;

public class SkillPanel2 : SkillPanelBase
{
    public GameObject AllGetBtn;
    public TMPro.TextMeshProUGUI Language_AllGet;

    public override void OnOpen(bool isTest)
    {
        base.OnOpen(isTest);
        CommonFunction.SetButtonClick(AllGetBtn, AllGetBtnClick);
        TitleTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2077);
        TitleDescTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2078);

        Language_AllGet.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2076);
        // Freezes game time while the choice is open; base Close sets it back to 1.
        Time.timeScale = 0;
        GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionPause);
        if (!gameObject.activeSelf)
        {
            ShowItem(true);
        }
    }

    public void AllGetBtnClick(GameObject go)
    {
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Combat_StartingAbility, () =>
        {
            // The panel hides itself first. After the confirm panel works through the three
            // entries, it calls CheckPassiveItem on this panel. At least three items are needed.
            gameObject.SetActive(false);
            SkillConfirmPanel.OnOpen(this,new System.Collections.Generic.List<PassiveData>()
                {ItemArr[0].Dt,ItemArr[1].Dt,ItemArr[2].Dt});
        });
    }

    /// <summary>
    /// Only a cached string with exactly resultCount ids is reused. For example, "1|2" with
    /// resultCount 3 is rerolled and overwritten.
    /// </summary>
    public override PassiveData[] GetPassives(int resultCount = 3)
    {
        PassiveData[] passives = new PassiveData[resultCount];
        if (!string.IsNullOrEmpty(GameDataManager.SkillPanel2Choosen))
        {
            var ids = ValueParseTool.ToStrs(GameDataManager.SkillPanel2Choosen, '|');
            if (ids.Length == resultCount)
            {
                for (int i = 0; i < resultCount; i++)
                {
                    passives[i] = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(ids[i]);
                }
            }
            else
            {
                passives = GetRandomPassives(resultCount);
                GameDataManager.SkillPanel2Choosen = GetChoosenStr(passives);
            }
        }
        else
        {
            passives = GetRandomPassives(resultCount);
            GameDataManager.SkillPanel2Choosen = GetChoosenStr(passives);
        }

        return passives;
    }

    public override void ShowItem(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
            PassiveData[] dts = GetPassives(3);
            // At most three items can be filled from the array GetPassives returns.
            for (int i = 0, length = ItemArr.Length; i < length; i++)
            {
                ItemArr[i].Init(dts[i], this);
            }
        }
        else
        {
            Close();
        }
    }
}

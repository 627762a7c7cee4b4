/*
 * Offers three random passives during a mission, pausing the game while the choice is open, and
 * lets a reward video reroll them. The offer is cached as JSON together with the mission's
 * LevelId, so reopening on the same level shows the same three. Closing also resets the game
 * console's slider.
 */
using UnityEngine;

public class SkillPanel : SkillPanelBase
{
    public GameObject HaveLearnBtn;
    public GameObject ChangeBtn;
    public TMPro.TextMeshProUGUI Language_Change;
    private bool _changeRandom = false;

    /// <summary>
    /// Each call adds a pending point through the base. Items are built only when the panel is not
    /// already visible, so a second open while showing just queues, and CheckPassiveItem shows it
    /// later. In test mode the panel closes at once, which also restores time scale and mode state.
    /// </summary>
    public override void OnOpen(bool isTest)
    {
        base.OnOpen(isTest);
        CommonFunction.SetButtonClick(HaveLearnBtn, HaveLearnBtnClick);
        CommonFunction.SetButtonClick(ChangeBtn, ChangeBtnClick);
        Language_Change.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2074);
        TitleTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2048);
        TitleDescTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2075);
        Time.timeScale = 0;
        GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionPause);
        if (!gameObject.activeSelf)
        {
            if (_isTest)
            {
                ShowItem(false);
            }
            else
            {
                ShowItem(true);
            }
        }
    }

    public void HaveLearnBtnClick(GameObject go)
    {
        BaseWndSingleton<WndFightPause, WndFightPauseMono>.Instance.OnOpen();
    }

    public void ChangeBtnClick(GameObject go)
    {
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Combat_SwitchAbility, () =>
        {
            // The flag forces GetPassives to reroll and overwrite the cache; GetPassives also
            // clears it.
            _changeRandom = true;
            ShowItem(true);
        });
    }

    public override void ShowItem(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
            // ItemArr must hold no more than three items, because each reads the matching entry of
            // this array.
            PassiveData[] dts = GetPassives(3);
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

    public override void Close()
    {
        base.Close();
        BaseWndSingleton<WndGameConsole, WndGameConsoleMono>.Instance.ResetSlider();
    }

    /// <summary>
    /// Rerolls when asked, when there is no cache, when the cached LevelId differs from the current
    /// mission, or when the cached id count differs from resultCount. Only otherwise are the cached
    /// ids looked up again.
    /// </summary>
    public override PassiveData[] GetPassives(int resultCount = 3)
    {
        PassiveData[] passives = new PassiveData[resultCount];
        if (_changeRandom ||string.IsNullOrEmpty(GameDataManager.SkillPanelChoosen))
        {
            SkillChooseData sc = new SkillChooseData();
            passives = GetRandomPassives(resultCount);
            sc.Level = GameModeManager.Instance.CurMission.LevelId;
            sc.Passives = GetChoosenStr(passives);
            GameDataManager.SkillPanelChoosen = JsonUtility.ToJson(sc);
        }
        else
        {
            SkillChooseData sc = JsonUtility.FromJson<SkillChooseData>(GameDataManager.SkillPanelChoosen);
            if (sc.Level != GameModeManager.Instance.CurMission.LevelId)
            {
                passives = GetRandomPassives(resultCount);
                sc.Level = GameModeManager.Instance.CurMission.LevelId;
                sc.Passives = GetChoosenStr(passives);
                GameDataManager.SkillPanelChoosen = JsonUtility.ToJson(sc);
            }
            else
            {
                var ids = ValueParseTool.ToStrs(sc.Passives, '|');
                if (ids.Length == resultCount)
                {
                    for (int i = 0; i < resultCount; i++)
                    {
                        passives[i] = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(ids[i]);
                    }
                    // This return skips clearing _changeRandom, which is already false here
                    // because a reroll request takes the first branch.
                    return passives;
                }
                else
                {
                    passives = GetRandomPassives(resultCount);
                    sc.Level = GameModeManager.Instance.CurMission.LevelId;
                    sc.Passives = GetChoosenStr(passives);
                    GameDataManager.SkillPanelChoosen = JsonUtility.ToJson(sc);
                }
            }
        }
        if (_changeRandom)
        {
            _changeRandom = false;
        }

        return passives;
    }
}

/*
 * Drives the fight HUD: gold total, level label and progress bar, stage icon, warning banner and
 * pause button. SetSlider and SetAbsSlider raise IsLevelUp once the bar reaches 1 while the level
 * is below the level data's MaxLevel. ResetSlider then applies the level-up and clears the flag.
 * Gold is added to the total at once, but a gain shows on the label only when its drop animation
 * calls back.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework;

public class WndGameConsole : BaseWndSingleton<WndGameConsole, WndGameConsoleMono>
{
    public int gold { get; set; }
    
    public bool IsLevelUp;

    private int _levelBackup;

    public int Level
    {
        get { return _levelBackup; }
        set { _levelBackup = value; }
    }

    public override void OnInit(WndGameConsoleMono _wnd)
    {
        base.OnInit(_wnd);

        // Starts every fight display fresh: no gold, empty bar, level 1, warning hidden.
        gold = 0;
        mono.txtGold.text = "0";
        mono.slider.value = 0;
        mono.Level.text = "Lv.1";
        _levelBackup = 1;
        ShowWarning(false);
        CommonFunction.SetText(mono.txtWarning, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2020));
        CommonFunction.SetButtonClick(mono.btnSuspend, delegate
        {
            BaseWndSingleton<WndFightPause, WndFightPauseMono>.Instance.OnOpen();
        }, false);
    }

    public void ResetSlider()
    {
        var levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(
            GameModeManager.Instance.CurMission.LevelId);
        if (_levelBackup < levelData.MaxLevel)
        {
            _levelBackup++;
            mono.Level.text = "Lv." + _levelBackup;
            // At the cap the bar is not emptied: with MaxLevel 5, level 4 becomes 5 and the bar
            // keeps its value.
            if (_levelBackup < levelData.MaxLevel)
            {
                mono.slider.value = 0;
            }
        }

        IsLevelUp = false;
    }

    public void SetSlider(float value)
    {
        mono.slider.value += value;
        // The threshold is 1 whatever maxValue SetSliderMax set.
        if (mono.slider.value >= 1)
        {
            var levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(
                GameModeManager.Instance.CurMission.LevelId);
            if (_levelBackup < levelData.MaxLevel)
            {
                IsLevelUp = true;
            }
        }
    }

    public void SetAbsSlider(float value, int backupLevel = 0)
    {
        // A value below the current bar is ignored, so this can only move the bar forward.
        if (mono.slider.value < value)
            mono.slider.value = value;
        if (mono.slider.value >= 1)
        {
            LevelData levelData = null;
            // A positive backupLevel reads that level's data instead of the current mission's.
            if (backupLevel > 0)
            {
                levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(backupLevel);
            }
            else
            {
                levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(
                    GameModeManager.Instance.CurMission.LevelId);
            }

            if (levelData != null && _levelBackup < levelData.MaxLevel)
            {
                IsLevelUp = true;
            }
        }
    }

    public void SetSliderMax(float value)
    {
        mono.slider.value = 0;
        mono.slider.maxValue = value;
    }

    public void AddGold(RewardType type, Vector3 pos, int value, float coin = 20)
    {
        if (type == RewardType.Gold)
        {
            gold += value;
            // Losses have no drop animation, so the label updates at once.
            if (value < 0)
            {
                mono.txtGold.text = gold.ToString();
            }
            else
            {
                // Coin count is value / coin rounded up, e.g. 45 gold at 20 per coin gives 3; the
                // label catches up when the drop's callback runs.
                mono.dropRoot.AddGold(pos, mono.transGold.position, Mathf.CeilToInt(value / coin), delegate
                {
                    mono.txtGold.text = gold.ToString();
                });
            }
        }
        else if (type == RewardType.Diamond)
        {
            // Diamonds only play the drop animation; the gold total and label stay as they are.
            mono.dropRoot.AddDiamond(pos, mono.transGold.position, Mathf.CeilToInt(value / coin), delegate
            {
            });
        }
    }

    public void ShowWarning(bool value, string text="")
    {
        if (mono == null)
        {
            return;
        }

        // An empty text keeps the current warning, which OnInit loads from the language table.
        if (text.Length > 0)
        {
            CommonFunction.SetText(mono.txtWarning, text);
        }
        mono.goWarning.transform.GetChild(0).GetComponent<EasyTweenPlus>().ChangeSetState(value);
        mono.goWarning.SetActive(value);
    }

    public void SetLevelText(int level)
    {
        var levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(level);
        bool isBossLevel = false;
        // Scans the ten mission ids of this level, e.g. chapter 2 level 3 gives 2031 to 2040; any
        // mission with MissonType 4 marks a boss level.
        for (int i = levelData.Chapter * 1000 +
                    levelData.Level * 10 +
                    1; i <= levelData.Chapter * 1000 + levelData.Level * 10 + 10; i++)
        {
            MissionConfigData mission = BaseRefDataSingleton<RefMissionConfigList, MissionConfigData>.Instance.Get(i);
            if (mission != null)
            {
                if (mission.MissonType == 4)
                {
                    isBossLevel = true;

                }

            }
        }
        CommonFunction.SetIcon(mono.LevelIcon, isBossLevel ? "bossLevel" : "missionLevel");
        // Level 0 hides the icon and leaves txtStage as it was.
        if (levelData.Level == 0)
        {
            mono.LevelIcon.gameObject.SetActive(false);
            
        }
        else
        {
            mono.LevelIcon.gameObject.SetActive(true);
            CommonFunction.SetText(mono.txtStage, string.Format("{0}", levelData.Level));
        }
    }
    public void SetEndlessLevelText(int level)
    {
        // Endless levels come in groups of ten: level 23 gives "Lv.3" and a bar at 0.2 from (22 %
        // 10) / 10.
        int chapter =  (level - 1) / 10 + 1;
        CommonFunction.SetIcon(mono.LevelIcon, "bossLevel");
        mono.LevelIcon.gameObject.SetActive(true);
        CommonFunction.SetText(mono.txtStage, string.Format("{0}", level));

        mono.slider.value = ((level-1)%10)/10f;
        mono.Level.text = "Lv." + chapter;
    }
}

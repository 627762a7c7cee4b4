/*
 * Runs endless mode as a chain of waves on one sub-mission. Start restores the level from saved
 * progress, or from the highest block reached, then reapplies the chosen passives and may open the
 * skill panel. Each wave shows a warning, after which RefreshConfig sets an HP budget and a
 * monster pool that SpawnMonster spends. When the budget is gone and the enemies die,
 * MissionUpdate advances the level, pays gold, saves progress and arms the next wave.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SubMission_Endless : SubMission
{
    private int _unitLevel = 1;//难度1开始，每10次难度增加一次，boss被击杀之后，difficult 加 1
    private float _warnCountDown = 0.5f;

    private int _diffcultLevel;//无限挑战层数

    private bool needWarnning;

    /// <summary>
    /// endlessLevel is the 1-based block of ten levels and picks the config row. endlessSubLevel is
    /// the position 1..10 inside that block.
    /// </summary>
    private int endlessLevel = 1;
    private int endlessSubLevel = 1;
    private int maxLevel = 10;

    public void Init(string monsterIds, float maxRange, int totalHp, string spawnTime)
    {
        SetBasicConfig(monsterIds, maxRange, totalHp, spawnTime);
    }

    public override void SubMissionStart()
    {
        if (MgrNewMain.GameProgressData != null)
        {
            GameModeManager.Instance.UIFightBase.EndlessResultPanel.AddGold(MgrNewMain.GameProgressData.Gold);
            _diffcultLevel = MgrNewMain.GameProgressData.LevelId;
            // Example: a saved LevelId of 23 gives _unitLevel 2, endlessLevel 3 and
            // endlessSubLevel 3.
            _unitLevel = (_diffcultLevel - 1) / 10;
            endlessLevel = _unitLevel + 1;
            endlessSubLevel = (_diffcultLevel - 1) % 10 + 1;
            ((GameModeEndless)GameModeManager.Instance.GameMode).EndlessLevel = _diffcultLevel;
            if (_diffcultLevel == GameDataManager.EndlessHighestLevel)
            {
                int alreadyChooseTime = 0;
                if (!string.IsNullOrEmpty(GameDataManager.EndlessHaveChoosen))
                {
                    alreadyChooseTime = JsonUtility.FromJson<SkillChooseData>(GameDataManager.EndlessHaveChoosen).Level;
                }

                // At the highest level reached, this offers the choices not yet taken in the
                // blocks so far. For example, _unitLevel 2 with 1 recorded choice shows 2.
                ShowSkillPanel(_unitLevel + 1 - alreadyChooseTime);
            }
            else if (_diffcultLevel % 10 == 1)
            {
                ShowSkillPanel(1);
            }
        }
        else
        {
            // With no saved run, play restarts at the first level of the highest block. For
            // example, highest 23 gives level 21, three choices and 21 × EndlessRewardGold gold.
            _unitLevel = (GameDataManager.EndlessHighestLevel - 1) / 10;
            _diffcultLevel = (GameDataManager.EndlessHighestLevel - 1) / 10 * 10 + 1;
            ((GameModeEndless)GameModeManager.Instance.GameMode).EndlessLevel = _diffcultLevel;
            endlessLevel = _unitLevel + 1;
            ShowSkillPanel(_unitLevel + 1);
            GameModeManager.Instance.UIFightBase.EndlessResultPanel.AddGold(_diffcultLevel * MgrNewMain.instance.Params.EndlessRewardGold);
            WndGameConsole.Instance.AddGold(RewardType.Gold, Vector3.zero, _diffcultLevel * MgrNewMain.instance.Params.EndlessRewardGold);
        }

        WndGameConsole.Instance.SetEndlessLevelText(_diffcultLevel);
        ShowWarnning = false;

        maxLevel = RefEndlessConfigList.Instance.refList.Count;

        base.SubMissionStart();

        // Zeroed after the base start so nothing spawns until the first RefreshConfig sets a
        // budget.
        TotalHp = 0;
        needWarnning = true;//第一批怪物是要给出提示的

        BackupData();
        LearnRecord();
    }

    /// <summary>
    /// Adds every saved passive to the local player and counts each in LearnDic. A repeated key
    /// raises its count instead of adding a new entry.
    /// </summary>
    private void LearnRecord()
    {
        if (!string.IsNullOrEmpty(GameDataManager.EndlessHaveChoosen))
        {
            string[] strs = ValueParseTool.ToStrs(JsonUtility.FromJson<SkillChooseData>(GameDataManager.EndlessHaveChoosen).Passives, '|');
            int len = strs.Length;
            for (int i = 0; i < len; i++)
            {
                if (!string.IsNullOrEmpty(strs[i]))
                {
                    PlayerCtrl.LocalPlayerInstance.SkillComponent.AddPassive(strs[i]);
                }
            }

            for (int i = 0; i < len; i++)
            {
                var key = strs[i];
                if (!string.IsNullOrEmpty(key))
                {
                    if (GameModeManager.Instance.UIFightBase.LearnDic.ContainsKey(key))
                    {
                        GameModeManager.Instance.UIFightBase.LearnDic[key] += 1;
                    }
                    else
                    {
                        GameModeManager.Instance.UIFightBase.LearnDic.Add(key, 1);
                    }
                }
            }
        }
    }

    protected override void Update()
    {
        if (_missionState != MissionState.Start)//非游戏状态则直接返回
        {
            return;
        }

        if (needWarnning)
        {
            _warnCountDown -= Time.deltaTime;

            // _warnCountDown is never reset, so only the first wave waits half a second. Later
            // waves warn on the next frame after being armed.
            if (_warnCountDown < 0)
            {
                needWarnning = false;
                ShowWarningUI(1.5f, 1f);
                RefreshConfig();
            }
        }

        CheckTime();
    }
    
    public override void PlayerDie(string playerId)
    {
        // Does not call the base. It advances only when the budget is spent and the enemy query
        // returns at most one.
        if (TotalHp <= 0 && RoomDataManager.instance.GetPlayersBySkillTarget(PlayerCtrl.LocalPlayerInstance.ppData.TeamID, PlayerCtrl.LocalPlayerInstance.OwnerID, SkillTargetEnum.Enemy).Count <= 1)
        {
            MissionUpdate();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
        if (IsGoldMission)
        {
            PlayerCtrl.LocalPlayerInstance.BuffManager.RemoveBuffByType(SkillEffectType.Invincible);
        }
    }

    protected override void SpawnMonster(Vector3 spawnPoint, out int hp)
    {
        if (TotalHp <= 0)
        {
            hp = 0;
            return;
        }

        MonsterData monsterData = RefMonsterList.Instance.Get(RegionIds);
        if (monsterData == null)
        {
            monsterData = RefMonsterList.Instance.Get(1);
        }
        // Example: a roll of 1000 at level 11 with EndlessAdd 0.1 gives ceil(1000 × 2) = 2000. The
        // budget then drops by that amount, clamped at zero.
        hp = (int) Mathf.Ceil(RandomTool.Range(monsterData.Hp, monsterData.TopHp) *
                              (1f + (_diffcultLevel - 1) * MgrNewMain.instance.Params.EndlessAdd));
        TotalHp = Mathf.Max(0, TotalHp - hp);

        if (monsterData != null)
        {
            Quaternion ro = Quaternion.LookRotation(spawnPoint -
                                                    GameModeManager.Instance.CurMission.StartPoint.position);
            var p = RoomDataManager.instance.CreateMonster(monsterData, spawnPoint, new Vector3(0, ro.eulerAngles.y + RandomTool.Range(-75, 75), 0), hp);
            p.ppData.PlayerScore = Mathf.Max(1, Mathf.CeilToInt((float)hp / 1000));
            // The experience share is this monster's hp over _bakeupTotalHp, times ExpPercent.
            p.ppData.ExpPercent = (float)((float) hp / _bakeupTotalHp * ExpPercent);
        }
        else
        {
            hp = 0;
        }
    }

    /// <summary>
    /// Stores the current progress as JSON so a later start can resume at this level.
    /// </summary>
    private void BackupData()
    {
        GameProgressData data = new GameProgressData();
        data.SaveData();
        GameDataManager.GameProgressData = JsonUtility.ToJson(data);
        DebugGame.Log(data, DebugColor.Purple);
    }

    private void MissionUpdate()
    {
        // With the stored choices cleared, a later start at the highest level offers _unitLevel +
        // 1 choices again.
        GameDataManager.EndlessHaveChoosen = "";
        endlessSubLevel++;
        _diffcultLevel++;
        WndGameConsole.Instance.AddGold(RewardType.Gold, Vector3.zero, MgrNewMain.instance.Params.EndlessRewardGold);
        GameModeManager.Instance.UIFightBase.EndlessResultPanel.AddGold(MgrNewMain.instance.Params.EndlessRewardGold);
        ((GameModeEndless)GameModeManager.Instance.GameMode).EndlessLevel = _diffcultLevel;
        WndGameConsole.Instance.SetEndlessLevelText(_diffcultLevel);
        BackupData();

        if (endlessSubLevel > 10)
        {
            endlessSubLevel = 1;
            endlessLevel++;
            ShowSkillPanel(1);
        }

        needWarnning = true;
    }

    private void RefreshConfig()
    {
        // Clamped so that levels past the table keep using its last row.
        int ind = Mathf.Min(maxLevel, endlessLevel);
        var endlessConfigData = RefEndlessConfigList.Instance.Get(ind);
        TotalHp =
            Mathf.CeilToInt(20000f * (1f + (_diffcultLevel - 1) * MgrNewMain.instance.Params.EndlessLevelAdd));
        if (!string.IsNullOrEmpty(endlessConfigData.MonsterPool))
        {
            // The pool is a list of 'monsterId:limitCount' pairs separated by '|'. If the pool is
            // empty, the previous RegionIds are kept.
            string[] poolInfo = ValueParseTool.ToStrs(endlessConfigData.MonsterPool, '|');

            int len = poolInfo.Length;
            List<RegionId> pool = new List<RegionId>();
            for (int i = 0; i < len; i++)
            {
                RegionId reg = new RegionId();
                int[] monsterInfo = ValueParseTool.ToInts(poolInfo[i], ':');
                reg.MonsterId = monsterInfo[0];
                reg.LimitCount = monsterInfo[1];
                pool.Add(reg);
            }

            RegionIds = pool.ToArray();
        }
    }

    private void ShowSkillPanel(int showCount)
    {
        ((GameModeEndless)GameModeManager.Instance.GameMode).nineSkillsPanel.OnOpen(showCount);
    }

    /// <summary>
    /// Shows the localized banner with the current level and disables the buttons; a timer hides it
    /// after warningTm. The player is not moved.
    /// </summary>
    protected override void ShowWarningUI(float warningTm = 1.5f, float moveTm = 1f)
    {
        WndGameConsole.Instance.ShowWarning(true, string.Format(RefLanguageList.Instance.GetNewLanguage(2155), _diffcultLevel));
        MgrMusic.Instance.PlaySound(Vector3.zero, "Effect_Combat_Warning", 1f, MgrMusic.SoundType.Sound2D);

        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.SetActive(false);
        }

        TimerSystem.Inst.AddTimer((int)(1000f * warningTm), () => {
                HideWarning();
            });
    }
}

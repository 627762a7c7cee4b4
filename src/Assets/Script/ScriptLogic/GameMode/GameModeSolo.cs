/*
 * Runs the level-by-level solo mode. GameStart builds the local player and picks the starting
 * level, in order of priority: the tutorial state, saved progress, the level chosen in the
 * selector, or the first level of the current chapter. It then loads the chapter's random-event
 * table and starts EnterLevel. EnterLevel unloads the scene of the level just finished, loads the
 * new level's own scene additively behind a loading fade and initializes its MissionManager.
 * MissionEnd grants rewards and either moves on within the chapter or, at the chapter's end,
 * unlocks the next chapter or marks the game cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class GameModeSolo : GameModeBasic
{
    private MissionConfigItem _missionConfig;
    private float _gameTimeF = 0;
    private LevelData _curLevelDt;
    /// <summary>
    /// Random-event table of the current chapter; TriggerGameEvent reports no event while this is
    /// null.
    /// </summary>
    private LevelRandomizerData _curLevelEvent;
    public LevelData CurLevelDt => _curLevelDt;
    /// <summary>
    /// Position within the chapter; EnterLevel overwrites it with the loaded level's Level value.
    /// </summary>
    int _loadlevel = 1;


    
    GameObject goLevel;
    /// <summary>
    /// When set, ExitGame unloads it together with its loaded assets.
    /// </summary>
    private AssetBundle _sceneAb;


    private int _loadLevelId;
    /// <summary>
    /// Scene name of the level just finished, set in MissionEnd; the next EnterLevel unloads that
    /// scene and clears the name.
    /// </summary>
    String oldSceneName ="";
    private bool _hasLoadBundle = false;

    public override void Init()
    {
        base.Init();

        _hasLoadBundle = false;
		 // One revive per run, unless saved progress in GameStart replaces it.
		 ReviveCount = 1;

		_playerIndex = 100;

		AddNotify();


		DelayStart();
    }

    protected void InitPlayer()
    {
		PlayerCtrl player = RoomDataManager.instance.CreateCtrl("MainPlayer");
		player.gameObject.layer = 20;

		PlayerPrivateData tPlayerPrivateData = new PlayerPrivateData();

		tPlayerPrivateData.PlayerID = GameDataManager.PlayerID;
		tPlayerPrivateData.isRobot = false;
		tPlayerPrivateData.MoveSpeed = 25; 

		tPlayerPrivateData.AutoSkillAI = true;

		tPlayerPrivateData.TeamID = 1; //默认阵营：1

		tPlayerPrivateData.PassivePoint = 0;
		
		tPlayerPrivateData.playerMaxHealth = PlayerPrivateData.BaseHealth;

		tPlayerPrivateData.PlayerScore = 0;
		tPlayerPrivateData.BaseRadius = 1.5f;
		tPlayerPrivateData.ModelRadius = 0.5f;
		player.Init(tPlayerPrivateData);



		player.InitPlayerAI();
		player.BindJoyStick();
		player.gameObject.SetActive(false);
    }

    private void DelayStart()
    {
        // Forces a collection and frees unreferenced assets before the new run's player and scene
        // are loaded.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        
        GameStart(null);
    }
    
    protected override void GameStart(object[] data)
    {
        base.GameStart(data);

        // Only the last fallback branch below uses this, for its chapter.
        LevelData lvDt1 = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(GameDataManager.CurrentLevel);
        _gameTimeF = 0;
	
        
        
        _modeState = ModeState.Start;
        NotifyModeState();
        InitPlayer();

        // Until the guide reaches step 5, the tutorial level 0 is played and the guide step is
        // reset to 0.
        if (GameDataManager.HandGuideLevel < 5)
        {
            _loadLevelId = 0;
            _curLevelDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_loadLevelId);
            GameDataManager.HandGuideLevel = 0;
        }
   
        else if (MgrNewMain.GameProgressData != null)
        {
            //恢复玩家
            PlayerCtrl.LocalPlayerInstance.ResumeOfflineData(MgrNewMain.GameProgressData);
            // Saved progress restores the player, level, revive count, experience bar, level label
            // and gold display.
            _loadLevelId = MgrNewMain.GameProgressData.LevelId;
            _curLevelDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_loadLevelId);
            ReviveCount = MgrNewMain.GameProgressData.ReviveCount;
            //设置UI
            WndGameConsole.Instance.SetAbsSlider(MgrNewMain.GameProgressData.ExpPercent, MgrNewMain.GameProgressData.LevelId);
            WndGameConsole.Instance.mono.Level.text = "Lv." + MgrNewMain.GameProgressData.PlayerLevel.ToString();
            WndGameConsole.Instance.mono.txtGold.text = MgrNewMain.GameProgressData.Gold.ToString();
        }
        else if (WndSelectLevel.Instance.CurrentLevel > 0)
        {
            // A level picked in the selector is used when no progress is saved; a value of 0 or
            // less means none was picked.
            _loadLevelId = WndSelectLevel.Instance.CurrentLevel;
            _curLevelDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_loadLevelId);
        }
        else
        {
            // Otherwise the run starts at level 1 of the chapter that holds
            // GameDataManager.CurrentLevel.
            _curLevelDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(lvDt1.Chapter, 1);
            _loadLevelId = _curLevelDt.Id;
        }

        // Looked up by chapter; a null result makes TriggerGameEvent report no event.
        _curLevelEvent = BaseRefDataSingleton<RefLevelRandomizerList, LevelRandomizerData>.Instance
            .GetByChapter(_curLevelDt.Chapter);
        
        GameModeManager.Instance.StartCoroutine(EnterLevel(_loadLevelId));
    }




    public override void MissionEnd()
    {
        base.MissionEnd();
        _modeState = ModeState.MissionEnd;
        LevelData curld = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_loadLevelId);
         
        if (curld != null)
        {
            // Remembers the finished level's scene so that the next EnterLevel unloads it.
            oldSceneName = curld.ResName;
            List<int> rewardItems = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetReward(_loadLevelId);
            GameModeManager.Instance.UIFightBase.ResultPanel.AddExpAndReward(curld.Exp, rewardItems);
        }


        
      
        (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Outside.ActiveFx(false);
        (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Inside.ActiveFx(false);

        // Both counters move by one together; EnterLevel later resets _loadlevel from the entered
        // level's data.
        _loadlevel++;
        _loadLevelId++;
        
        GameModeManager.Instance.UIFightBase.EventStaus.UpdateOnLevelCompelted();

        LevelData lvDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_curLevelDt.Chapter, _loadlevel);
        // No next level in this chapter means the chapter is complete: the result panel opens,
        // progress is updated and no new level is entered.
        if (lvDt == null)
        {

            GameModeManager.Instance.UIFightBase.ResultPanel.OnOpen();
            // Progress is raised to the first level of the next chapter. Mathf.Max keeps it from
            // going back when an older chapter is replayed, e.g. progress 25 with a next-chapter
            // start of 21 stays at 25.
            if (GameDataManager.CurrentLevel < BaseRefDataSingleton<RefLevelList, LevelData>.Instance.LastLevel)
            {
                var nextLevel =
                    BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_curLevelDt.Chapter + 1, 1);
                if (nextLevel != null)
                 GameDataManager.CurrentLevel = Mathf.Max(GameDataManager.CurrentLevel, nextLevel.Id);
            }
            else
            {
                // Past the last level, the game counts as cleared.
                GameDataManager.GameClear = true;
            }

			EventReportManager.Ins.Report(ReportType.Data_LevelCompleted, curld.Chapter);

			MgrMusic.Instance.PlaySound(Vector3.zero, "Effect_Combat_Victory", 1, MgrMusic.SoundType.Sound2D);
			return;
        }
        if(PlayerCtrl.LocalPlayerInstance.TotalAddition.Add.MissionCompeleteRecoverHpPer > 0)
        {
			//通关时恢复生命
			int heal = Mathf.RoundToInt(FightTools.GetDamage(DamageType.SelfMaxHpPercent, PlayerCtrl.LocalPlayerInstance, PlayerCtrl.LocalPlayerInstance,
				 PlayerCtrl.LocalPlayerInstance.TotalAddition.Add.MissionCompeleteRecoverHpPer));
			PlayerCtrl.LocalPlayerInstance.Base_AddBlood(heal, false);
        }

        PlayerCtrl.LocalPlayerInstance.Notify.broadcast(NotifyTypes.Trigger, SkillTrigger.ConditionType.MissionComplete,
            new PassiveItemParam(new string[]{PlayerCtrl.LocalPlayerInstance.OwnerID}, PlayerCtrl.LocalPlayerInstance.OwnerID, PlayerCtrl.LocalPlayerInstance.SelfTrans.position + Vector3.up));

        // Blocks UI clicks during the level change; EnterLevel turns the raycaster back on after
        // the loading screen hides.
        GameModeManager.Instance.UIFightBase.transform.parent.GetComponent<GraphicRaycaster>().enabled = false;
        
        GameModeManager.Instance.StartCoroutine(EnterLevel(lvDt.Id));
    }




    protected override void AddNotify()
    {
		//统一管理模式的回调方法
		base.AddNotify ();
		_notify.add<string>(NotifyTypes.PlayerDie, PlayerDie);
        _notify.add<Vector3, int>((ushort) NotifyTypes.MonsterDie, MonsterDie);
    }

    protected override void PlayerDie(string playerId)
    {
		//防止无限调用，增加游戏模式的判断
		if (_modeState == ModeState.End) {
			return;
		}

        if (playerId == GameDataManager.PlayerID)
        {
			MgrMusic.Instance.SoundAllPause ();
			MgrMusic.Instance.SoundPlayShot ("201_Death", 1);
            PlayerCtrl.LocalPlayerInstance.Notify.broadcast(NotifyTypes.PlayerDead, true);
			

        (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Outside.ActiveFx(false);
        (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Inside.ActiveFx(false);
        GameDataManager.DieWaitForAds = 1;
			// The revive-or-end decision waits on a mode timer of 1000; GameOver clears all mode
			// timers, so a decision still pending at game over is dropped.
			TimerSystem.Inst.AddModeTimer(1000, ()=> {
           
				// A death with a revive left opens the revive panel and uses up one revive; with
				// none left, the run ends with the normal result panel.
				if (ReviveCount > 0)
				{
					GameModeManager.Instance.UIFightBase.RevivePanel.OnOpen();
					ReviveCount--;
				}
				else
				{

                    GameOver();
					
					MgrMusic.Instance.PlaySound(Vector3.zero, "Effect_Combat_Result", 1, MgrMusic.SoundType.Sound2D);
                    GameModeManager.Instance.UIFightBase.ResultPanel.OnOpen();
                    PlayerCtrl.LocalPlayerInstance.BuffManager.RemoveAllBuff(false);
					PlayerCtrl.LocalPlayerInstance.Notify.broadcast(NotifyTypes.Trigger, SkillTrigger.ConditionType.Reborn, false);
					PlayerCtrl.LocalPlayerInstance.Notify.broadcast(NotifyTypes.Trigger, SkillTrigger.ConditionType.RebornOnce, false);
				}
			});
        }
        else
        {
            // Deaths of any player other than the local one are left to the current sub-mission.
            GameModeManager.Instance.CurMission.CurSubMission.PlayerDie(playerId);
        }
    }

    private void MonsterDie(Vector3 pos, int gold)
    {
        if (_modeState == ModeState.End) {
            return;
        }

        // The gold multiplier is 1 plus GoldPer plus one per stack of the AddGold buff, e.g. 10
        // gold with GoldPer 0.2 and 2 stacks gives round(10 × 3.2) = 32.
        float absMoney = 1+PlayerCtrl.LocalPlayerInstance.TotalAddition.Add.GoldPer;
        var buff = PlayerCtrl.LocalPlayerInstance.BuffManager.GetBuff(SkillEffectType.AddGold);
        if (buff != null)
        {
            absMoney += buff.CurSuperpositionCount;//增加金币
        }

        gold = Mathf.RoundToInt(gold * absMoney);
        
        addGold(pos, gold);
    }

    /// <summary>
    /// Adds the amount to the result panel total and passes the drop position and amount to the
    /// current sub-mission.
    /// </summary>
    public void addGold(Vector3 pos, int gold)
    {
        GameModeManager.Instance.UIFightBase.ResultPanel.AddGold(gold);
        GameModeManager.Instance.CurMission.CurSubMission.MonsterDie(pos, gold);
    }

    public override void GameOver()
    {
        base.GameOver();
        // Clears pending mode timers, such as a revive decision not yet made.
        TimerSystem.Inst.RemoveAllModeList();
		int second = ValueParseTool.ToInt(GameDataManager.PlayerAliveTimeMax); 
		// The previous best is read first; this update is queued with AddTimer, outside the mode
		// timer list just cleared.
		TimerSystem.Inst.AddTimer(1000, UpdateHighestWaves);

        void UpdateHighestWaves()
        {


			// Only a longer survival replaces the stored best, stored as whole seconds in text.
			if (second < _gameTimeF)
			{
				GameDataManager.PlayerAliveTimeMax = ((int)_gameTimeF).ToString();
			}

            
            LaunchManager.instance.SetGameOverDelegate();
		}
    }


    public override void ExitGame()
    {

        if (_sceneAb != null)
        {
            // Unload(true) also unloads the assets already loaded from the bundle.
            _sceneAb.Unload(true); //卸载Bundle
        }

        base.ExitGame();
    }

 
  

    public override void GameCountDownEverySec(int nowTime)
    {
        if (_modeState == ModeState.Start)
        {
            // One tick per call, only while the state is Start.
            _gameTimeF += 1f;
        }
    }



    private IEnumerator EnterLevel(int id)
    {
        LevelData data = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(id);
        // An unknown id stops the coroutine after logging, before any fade or scene change.
        if (data == null)
        {
            Debug.LogErrorFormat("关卡数据不存在,id:{0}", id);
            yield break;
        }
        // The level's own Level value replaces the counter, so it is also correct for restored or
        // selected levels.
        _loadlevel = data.Level;

        // The result panel is given _loadLevelId, not the id being entered.
        GameModeManager.Instance.UIFightBase.ResultPanel.SetCurrentData(_loadLevelId);
        //切换场景相机视角位置
        GameCamera.instance.transform.position = new Vector3(-62.9552f, 35.12973f, -20.15759f);

        string mapName = data.ResName;

        float i = 0; 
        // Fades in over 0.3 s with alpha = i / 0.3 when the guide step is 5 or the level is
        // neither 0 nor 1.
        if (GameDataManager.HandGuideLevel == 5 || _loadlevel != 0 && _loadlevel != 1)
        {
            LoadingCanvas.Instance.OpenLoading(0);
            while (i < 0.3f)
            {
                i += Time.deltaTime;
                LoadingCanvas.Instance.SetLoadingAlpha(i  / 0.3f);
                yield return new WaitForEndOfFrame();
            }
            LoadingCanvas.Instance.SetLoadingAlpha(1);
        }


        // The old scene is fully unloaded and its name cleared before assets are freed and the
        // next scene loads; on the first level the name is empty and this step is skipped.
        if (!string.IsNullOrEmpty(oldSceneName))
        {
            yield return SceneManager.UnloadSceneAsync(oldSceneName);
            oldSceneName = "";
        }

        // Frees assets left unreferenced by the unloaded scene before the next one loads.
        Resources.UnloadUnusedAssets();

        AsyncOperation resourceRequest = SceneManager.LoadSceneAsync(mapName,LoadSceneMode.Additive);




        yield return resourceRequest; //这边会等待加载完毕
     


        // Reaching guide step 5 ends the tutorial: the step moves to 6, so the completion report
        // is sent once.
        if (GameDataManager.HandGuideLevel == 5)
        {
            GameDataManager.HandGuideLevel = 6;
            GuideOver();
        }
        // MissionManager is found by object name, so each level scene must contain an object with
        // that name.
        GameModeManager.Instance.CurMission = GameObject.Find("MissionManager").GetComponent<MissionManager>();
        GameModeManager.Instance.CurMission.Init(_loadLevelId, _loadlevel);
        //把新手指引的第一关遮罩保留住
        if (_loadlevel != 1)
        {
            i = 0;
            while (i < 0.5f)
            {
                i += Time.deltaTime;
                LoadingCanvas.Instance.SetLoadingAlpha(1 - i * 2);
                yield return new WaitForEndOfFrame();
            }
        }

        LoadingCanvas.Instance.HideLoading();
        // Restores the UI input that MissionEnd blocked.
        GameModeManager.Instance.UIFightBase.transform.parent.GetComponent<GraphicRaycaster>().enabled = true;
        WndGameConsole.Instance.SetLevelText(data.Id);
    }

    public void GuideOver()
    {
        EventReportManager.Ins.Report(ReportType.Init_TutorialFinish, "Game");
    }


    /// <summary>
    /// Returns true and sets eventId when the chapter's event table gives a positive id for this
    /// level's chapter and level; with no table, it returns false and leaves eventId unchanged.
    /// </summary>
    public bool TriggerGameEvent(LevelData level, ref int eventId)
    {
        if (_curLevelEvent == null)
        {
            return false;
        }

        eventId = _curLevelEvent.GetEventId(level.Chapter, level.Level);
        return eventId > 0;
    }
}

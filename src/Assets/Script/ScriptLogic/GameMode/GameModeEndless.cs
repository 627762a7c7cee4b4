/*
 * Runs the endless game mode. Init registers the death callbacks and starts the game at once.
 * GameStart builds the local player, restores saved progress if there is any, creates the hidden
 * nine-skills panel and starts EnterLevel. EnterLevel loads the "Endless" scene additively behind
 * a loading fade and hands the level to that scene's MissionManager. Each MissionEnd unloads the
 * scene, grants rewards, advances _loadlevel and _loadLevelId together, and re-enters the next
 * level of the same chapter; when the chapter has no next level it opens the endless result panel
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameModeEndless : GameModeBasic
{
    private MissionConfigItem _missionConfig;
    /// <summary>
    /// Seconds survived, counted by GameCountDownEverySec only while the mode state is Start;
    /// GameOver compares this value with the stored best.
    /// </summary>
    private float _gameTimeF = 0;
    /// <summary>
    /// Level data of the level last entered; MissionEnd uses its Chapter to find the next level.
    /// </summary>
    private LevelData _curLevelDt;

    /// <summary>
    /// Level id passed to MissionManager.Init and to the reward lookup; MissionEnd raises it by one
    /// per finished level.
    /// </summary>
    private int _loadLevelId;
    public NineSkillsPanel nineSkillsPanel;
    /// <summary>
    /// Position of the level within its chapter; MissionEnd uses it with the chapter to look up the
    /// next level.
    /// </summary>
    int _loadlevel = 1;


    public int EndlessLevel;
    
    GameObject goLevel;
    public override void Init()
    {
		base.Init();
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
        GameStart(null);
    }
    
    protected override void GameStart(object[] data)
    {
        base.GameStart(data);

        _gameTimeF = 0;
	
        
        
        // Setting Start here is what lets GameCountDownEverySec begin counting survival time.
        _modeState = ModeState.Start;
        NotifyModeState();
        InitPlayer();

        // Saved progress replaces the revive count and restores the player's offline state onto
        // the player just created.
        if (MgrNewMain.GameProgressData != null)
        {
            ReviveCount = MgrNewMain.GameProgressData.ReviveCount;
            PlayerCtrl.LocalPlayerInstance.ResumeOfflineData(MgrNewMain.GameProgressData);
        }
         

		// The panel is parented to the UI root with unit scale and zero offset, then kept
		// inactive.
		GameObject goSkills = UnityEngine.Object.Instantiate (Resources.Load<GameObject> ("NineSkillsPanel"));
		if (goSkills != null) {
			
			goSkills.transform.SetParent (GameModeManager.Instance.UIRoot);
			goSkills.transform.localScale = Vector3.one;
			goSkills.transform.localPosition = Vector3.zero;
			nineSkillsPanel = goSkills.GetComponent<NineSkillsPanel> ();
			goSkills.SetActive (false);
		} else {
			Debug.LogError ("NineSkillsPanel配置出错");
		}
        if (MgrNewMain.GameProgressData != null)
        {
            WndGameConsole.Instance.SetEndlessLevelText(MgrNewMain.GameProgressData.LevelId);
            
        }else
        {
            // Without saved progress the text shows the first level of the current block of ten,
            // e.g. a highest level of 27 gives 26 / 10 * 10 + 1 = 21, and 10 gives 1.
            WndGameConsole.Instance.SetEndlessLevelText((GameDataManager.EndlessHighestLevel-1) / 10 * 10 + 1);
        }

        GameModeManager.Instance.StartCoroutine(EnterLevel(_loadLevelId));
	}




    public override void MissionEnd()
    {
        base.MissionEnd();
        _modeState = ModeState.MissionEnd;
        LevelData curld = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_loadLevelId);
        if (curld != null)
        {
            // The additive level scene is unloaded here and loaded again by EnterLevel for the
            // next level.
            SceneManager.UnloadSceneAsync("Endless");

            List<int> rewardItems = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetReward(_loadLevelId);
            GameModeManager.Instance.UIFightBase.ResultPanel.AddExpAndReward(curld.Exp, rewardItems);
        }


        
      
        (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Outside.ActiveFx(false);
        (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Inside.ActiveFx(false);

        // Both counters move by one together: _loadLevelId feeds the data lookups and
        // MissionManager, while _loadlevel feeds the chapter lookup below.
        _loadlevel++;
        _loadLevelId++;
        

        LevelData lvDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_curLevelDt.Chapter, _loadlevel);
        // No level at this position means the chapter is done, so the run ends with the endless
        // result panel and victory sound instead of another level.
        if (lvDt == null)
        {
			GameModeManager.Instance.UIFightBase.EndlessResultPanel.OnOpen();
			MgrMusic.Instance.PlaySound(Vector3.zero, "Effect_Combat_Victory", 1, MgrMusic.SoundType.Sound2D);
			return;
        }
		if(PlayerCtrl.LocalPlayerInstance.TotalAddition.Add.MissionCompeleteRecoverHpPer > 0)
        {
			//通关时恢复生命
			int heal = Mathf.CeilToInt( FightTools.GetDamage(DamageType.SelfMaxHpPercent, PlayerCtrl.LocalPlayerInstance, PlayerCtrl.LocalPlayerInstance,
				 PlayerCtrl.LocalPlayerInstance.TotalAddition.Add.MissionCompeleteRecoverHpPer));
			PlayerCtrl.LocalPlayerInstance.Base_AddBlood(heal, false);
        }

        PlayerCtrl.LocalPlayerInstance.Notify.broadcast(NotifyTypes.Trigger, SkillTrigger.ConditionType.MissionComplete,
            new PassiveItemParam(new string[]{PlayerCtrl.LocalPlayerInstance.OwnerID}, PlayerCtrl.LocalPlayerInstance.OwnerID, PlayerCtrl.LocalPlayerInstance.SelfTrans.position + Vector3.up));

			
        //获取下张地图
        GameModeManager.Instance.UIFightBase.ResultPanel.SetCurrentData(_loadLevelId);

        // The coroutine receives the next level's own id, while MissionManager.Init inside it uses
        // _loadLevelId.
        GameModeManager.Instance.StartCoroutine(EnterLevel(lvDt.Id));
    }




    protected override void AddNotify()
    {
		//统一管理模式的回调方法
		base.AddNotify ();
		// Both handlers are registered on the mode's notifier, so deaths arrive here as
		// notifications.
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
				// none left, the run ends.
				if (ReviveCount > 0)
				{
					GameModeManager.Instance.UIFightBase.RevivePanel.OnOpen();
					ReviveCount--;
				}
				else
				{

                    GameOver();
					
					MgrMusic.Instance.PlaySound(Vector3.zero, "Effect_Combat_Result", 1, MgrMusic.SoundType.Sound2D);
                    GameModeManager.Instance.UIFightBase.EndlessResultPanel.OnOpen();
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
     
    }

    public override void GameOver()
    {
        base.GameOver();
        // Clears pending mode timers, such as a revive decision not yet made.
        TimerSystem.Inst.RemoveAllModeList();
		// The previous best is read now. The update below uses AddTimer, not the mode timer list
		// just cleared, and runs after 1000.
		int second = ValueParseTool.ToInt(GameDataManager.PlayerAliveTimeMax); 

		TimerSystem.Inst.AddTimer(1000, UpdateHighestWaves);

        void UpdateHighestWaves()
        {


			// Only a longer survival replaces the stored best, e.g. a stored "120" and 135 counted
			// seconds store "135".
			if (second < _gameTimeF)
			{
				GameDataManager.PlayerAliveTimeMax = ((int)_gameTimeF).ToString();
			}

            
            LaunchManager.instance.SetGameOverDelegate();
		}
    }

    public override void GameCountDownEverySec(int nowTime)
    {
        if (_modeState == ModeState.Start)
        {
            // One tick per call; counting pauses whenever the state is anything other than Start,
            // such as MissionEnd.
            _gameTimeF += 1;
        }
    }



    private IEnumerator EnterLevel(int id)
    {
        
		//切换场景相机视角位置
		GameCamera.instance.transform.position = new Vector3(-62.9552f, 35.12973f, -20.15759f);

        _curLevelDt = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(id);
        // True when the guide step is 5 or _loadlevel is neither 0 nor 1; only then is the loading
        // screen faded in.
        bool isNewbie = GameDataManager.HandGuideLevel == 5 || _loadlevel != 0 && _loadlevel != 1;

        // The scene load starts before the fade, so loading and fading run at the same time.
        AsyncOperation resourceRequest = SceneManager.LoadSceneAsync("Endless",LoadSceneMode.Additive);

		//加载遮罩层
		float i = 0;
        if (isNewbie)
        {
            LoadingCanvas.Instance.OpenLoading(0);
            // Fades in over 0.5 s with alpha = i / 0.5, then pins alpha at 1 to cover the last
            // frame's overshoot.
            while (i < 0.5f)
            {
                i += Time.deltaTime;
                LoadingCanvas.Instance.SetLoadingAlpha(i  / 0.5f);
                yield return new WaitForEndOfFrame();
            }
            LoadingCanvas.Instance.SetLoadingAlpha(1);
        }

        yield return resourceRequest; //这边会等待加载完毕

        // MissionManager is found by object name, so the newly loaded scene must contain an object
        // with that name.
        GameModeManager.Instance.CurMission = GameObject.Find("MissionManager").GetComponent<MissionManager>();
        GameModeManager.Instance.CurMission.Init(_loadLevelId, _loadlevel);

        
        //把新手指引的第一关遮罩保留住
        if (_loadlevel != 1)
        {
            i = 0;
            while (i < 0.5f)
            {
                i += Time.deltaTime;
                // Fades out over 0.5 s with alpha = 1 - 2i, e.g. 0.5 at i = 0.25.
                LoadingCanvas.Instance.SetLoadingAlpha(1 - i * 2);
                yield return new WaitForEndOfFrame();
            }
        }

        // The loading screen is hidden whether or not a fade ran.
        LoadingCanvas.Instance.HideLoading();
        

    }

    #region 加载界面

    protected override void LoadUI()
    {
        base.LoadUI();
    }

    #endregion
}

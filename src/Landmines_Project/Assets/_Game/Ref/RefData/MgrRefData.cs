/*
 * Registers every reference-table singleton in one list and initialises them in order, either
 * spread over frames as a coroutine or in a single blocking pass that then runs a callback. Init
 * must run before either loader, since it creates the list they read. StartLoad2 discards the list
 * when done, so loading again needs another Init. InitLogout reaches the same tables directly
 * rather than through the list, so it still works after the list is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class MgrRefData
{
    public static MgrRefData Instance;

    /// <summary>
    /// Filled by Init and consumed by the loaders; null before Init and after StartLoad2 finishes.
    /// </summary>
    protected List<RefBase> loadingList;

    /// <summary>
    /// Initialises one table per iteration and waits 0.05 seconds after each, so the 24 tables
    /// registered by Init take at least about 1.2 seconds; a null entry is skipped but still costs
    /// the wait.
    /// </summary>
    public IEnumerator StartLoad()
    {
        for (int i = 0; i < loadingList.Count; i++)
        {
            RefBase obj = loadingList[i];

            if (obj != null)
            {
                LoadTable(obj);
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Initialises tables one after another on the calling thread, moving to the next only after
    /// the current one reports IsLoaded.
    /// </summary>
    public void StartLoad2(Action _ac)
    {
        int index = 0;
        RefBase curRef = loadingList[0];
        LoadTable(curRef);

        // The loop polls IsLoaded without yielding, so control stays here until each table
        // finishes; it ends as soon as the last table's Init has been called, without waiting for
        // that table's IsLoaded.
        while (index < loadingList.Count - 1)
        {
            if (curRef.IsLoaded)
            {
                index++;

                curRef = loadingList[index];
                LoadTable(curRef);
            }
        }

        //end
        loadingList.Clear();
        // Clearing and nulling the list means neither loader can run again until Init rebuilds it.
        loadingList = null;

        // The optional callback runs only after Init has been called on every registered table.
        if (_ac != null)
        {
            _ac();
        }
    }

    void LoadTable(RefBase _curRef)
    {
        _curRef.Init();
    }

    /// <summary>
    /// The order of these entries is the load order used by both loaders; a table loaded through
    /// them needs an entry here, and InitLogout keeps its own separate sequence that has to stay in
    /// step with this one.
    /// </summary>
    public void Init()
    {
        loadingList = new List<RefBase>();

        loadingList.Add(BaseRefDataSingleton<RefAIActionList, AIActionData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefAIConfigList, AIConfigData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefDropList, DropData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefEndlessConfigList, EndlessConfigData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefEquipList, EquipData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefGameEventList, GameEventData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefGiftThrowerConfigList, GiftThrowerConfigData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefLevelList, LevelData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefLevelRandomizerList, LevelRandomizerData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefLotteryList, LotteryData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefMissionConfigList, MissionConfigData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefModelList, ModelData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefPowerList, PowerData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefRewardList, RewardData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefTaskList, TaskData>.Instance);
    }

    public void InitLogout()
    {
		// Calls InitLogout on the same 24 tables as Init, in the same order, going through the
		// singletons directly instead of through loadingList.
		BaseRefDataSingleton<RefAIActionList, AIActionData>.Instance.InitLogout();
		BaseRefDataSingleton<RefAIConfigList, AIConfigData>.Instance.InitLogout();
		BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance.InitLogout();
		BaseRefDataSingleton<RefDropList, DropData>.Instance.InitLogout();
		BaseRefDataSingleton<RefEndlessConfigList, EndlessConfigData>.Instance.InitLogout();
		BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>.Instance.InitLogout();
		BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>.Instance.InitLogout();
		BaseRefDataSingleton<RefEquipList, EquipData>.Instance.InitLogout();
		BaseRefDataSingleton<RefGameEventList, GameEventData>.Instance.InitLogout();
		BaseRefDataSingleton<RefGiftThrowerConfigList, GiftThrowerConfigData>.Instance.InitLogout();
		BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.InitLogout();
		BaseRefDataSingleton<RefLevelList, LevelData>.Instance.InitLogout();
		BaseRefDataSingleton<RefLevelRandomizerList, LevelRandomizerData>.Instance.InitLogout();
		BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.InitLogout();
		BaseRefDataSingleton<RefLotteryList, LotteryData>.Instance.InitLogout();
		BaseRefDataSingleton<RefMissionConfigList, MissionConfigData>.Instance.InitLogout();
		BaseRefDataSingleton<RefModelList, ModelData>.Instance.InitLogout();
		BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.InitLogout();
		BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.InitLogout();
		BaseRefDataSingleton<RefPowerList, PowerData>.Instance.InitLogout();
		BaseRefDataSingleton<RefRewardList, RewardData>.Instance.InitLogout();
		BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.InitLogout();
		BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.InitLogout();
		BaseRefDataSingleton<RefTaskList, TaskData>.Instance.InitLogout();
	}
} //Class_end

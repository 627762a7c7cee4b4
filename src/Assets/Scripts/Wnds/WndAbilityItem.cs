/*
 * Fills a grid with ability sub-item cells, either from combine entries or directly from a passive
 * list, and sets an unlock caption for the given chapter. Each fill first calls Reset, which takes
 * every cell out of the grid, hides it and queues it, so later fills reuse pooled cells before
 * instantiating new ones from Prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class WndAbilityItem : MonoBehaviour
{
    public Transform GridTrans;
    public WndAbilitySubItem Prefab;
    public TextMeshProUGUI UnlockTxt;

    /// <summary>
    /// Holds detached, inactive cells; only Reset adds to it and only the two fill methods take
    /// from it.
    /// </summary>
    Queue<GameObject> _queue = new Queue<GameObject>();

    public void SetCombineData(int unlockChapter, List<CombinePassiveData> combines)
    {
        Reset();
        // The flag passed to each cell is true when this chapter is at or below unlockChapter:
        // with unlockChapter 3, chapter 3 gives 3 < 4 (true) and chapter 4 gives false.
        int chapter = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(GameDataManager.CurrentLevel).Chapter;
        CommonFunction.SetText(UnlockTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2170, unlockChapter));
        int combineSize = combines.Count;
        for (int i = 0; i < combineSize; i++)
        {
            // CombineSkill holds '|'-separated passive ids; any id with no passive entry is
            // skipped.
            string[] skillArray = ValueParseTool.ToStrs(combines[i].CombineSkill, '|');
            int skillSize = skillArray.Length;
            for (int j = 0; j < skillSize; j++)
            {
                PassiveData dt = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(skillArray[j]);
                if (dt != null)
                {
                    if (dt.NeedCombine == 0)
                    {
                        continue;
                    }
                    GameObject cell = null;
                    if (_queue.Count > 0)
                    {
                        cell = _queue.Dequeue();
                    }
                    // In Unity a destroyed pooled object compares equal to null, so a fresh cell
                    // is made in that case too.
                    if (cell == null)
                    {
                        cell = Instantiate(Prefab.gameObject);
                    }
                    // Setting transform.parent keeps world placement, so local scale and position
                    // are reset afterwards.
                    cell.transform.parent = GridTrans;
                    cell.transform.localScale = Vector3.one;
                    cell.transform.localPosition = Vector3.zero;
                    cell.SetActive(true);
                    cell.GetComponent<WndAbilitySubItem>().SetData(dt, combines[i].LearnSkill, chapter < unlockChapter + 1);
                }
            }
        }
    }

    public void SetPassiveData(int unlockChapter, List<PassiveData> passives)
    {
        Reset();
        int chapter = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(GameDataManager.CurrentLevel).Chapter;
        CommonFunction.SetText(UnlockTxt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2170, unlockChapter));
        int passiveSize = passives.Count;
        for (int i = 0; i < passiveSize; i++)
        {
            PassiveData dt = passives[i];
            GameObject cell = null;
            if (_queue.Count > 0)
            {
                cell = _queue.Dequeue();
            }
            if (cell == null)
            {
                cell = Instantiate(Prefab.gameObject);
            }
            cell.transform.parent = GridTrans;
            cell.transform.localScale = Vector3.one;
            cell.transform.localPosition = Vector3.zero;
            cell.SetActive(true);
            cell.GetComponent<WndAbilitySubItem>().SetData(dt, "", chapter < unlockChapter + 1);
        }
    }

    void Reset()
    {
        // Reparenting removes child 0 from GridTrans, so the loop ends once the grid is empty.
        while (GridTrans.childCount > 0)
        {
            GameObject g = GridTrans.GetChild(0).gameObject;
            g.transform.parent = GridTrans.parent;
            g.SetActive(false);
            _queue.Enqueue(g);
        }
    }
}

/// <summary>
/// Groups a title's root object and its two text fields so they can be serialized together.
/// </summary>
[Serializable]
public class AbilityTitle
{
    public GameObject Root;
    public TextMeshProUGUI Title;
    public TextMeshProUGUI Percent;
}

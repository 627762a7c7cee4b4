/*
 * Looks up passive-combination rows, each naming the learned skills it needs and the skills it
 * produces as '|'-separated id lists, plus the chapter that unlocks it. GetCombineResult is the
 * main path: it finds rows that mention a newly learned skill through GetDtByLearnSkill, checks
 * the chapter and the skills already learned, and appends what to remove and add to caller-owned
 * lists. The other queries filter rows by chapter or report the highest chapter used.
 */
using System.Collections.Generic;

using UnityEngine;
using System;


[Serializable]
public class CombinePassiveData
{
	public string Id;
	public string LearnSkill;
	public string CombineSkill;
	public int UnlockChapter;
}

public class RefCombinePassiveList : BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>
{
	protected override string AssetPath 
	{
		get
		{
			return "CombinePassive";
		}
	}
		
	public CombinePassiveData Get(string Id)
	{
		for (int i = refList.Count, j = 0; j < i; j++)
		{
            if (refList[j].Id==Id)
            {
				return refList[j];
			}
		}
		return null;
	}

    /// <summary>
    /// 获得最大关卡
    /// </summary>
    /// <returns></returns>
    public int GetMaxUnlockChapter()
    {
        // Starts from 0, so an empty table, or one with no positive chapter, gives 0.
        int _count = refList.Count;
        int _maxChapter = 0;

        for (int i = 0; i < _count; i++)
        {
            if (refList[i].UnlockChapter > _maxChapter)
            {
                _maxChapter = refList[i].UnlockChapter;
            }
        }
        return _maxChapter;
    }

    /// <summary>
    /// 获取合成天赋
    /// </summary>
    public void GetCombineResult(string skillId, List<string> newPassive, List<string> removePassive)
    {
        List<CombinePassiveData> _dataList = GetDtByLearnSkill(skillId);
        int _count = _dataList.Count;
        bool _isUnlockCombine = false;
        // The current chapter comes from the level table entry for the current level, and a row
        // applies only when this is at least its UnlockChapter.
        int _curChapter = RefLevelList.Instance.Get(GameDataManager.CurrentLevel).Chapter;
        for (int i = 0; i < _count; i++)
        {
            CombinePassiveData _data = _dataList[i];
            if (_data != null)
            {
                if (_curChapter >= _data.UnlockChapter)
                {
                    _isUnlockCombine = true;
                    string[] _learnSkill = ValueParseTool.ToStrs(_data.LearnSkill, '|');
                    string[] _combineSkill = ValueParseTool.ToStrs(_data.CombineSkill, '|');
                    //检查材料是否足够
                    for (int j = 0; j < _learnSkill.Length; j++)
                    {
                        // Every learned-skill id in the row must be in the fight UI's LearnDic;
                        // one missing id cancels this row.
                        if (!GameModeManager.Instance.UIFightBase.LearnDic.ContainsKey(_learnSkill[j]))
                        {
                            _isUnlockCombine = false;
                            break;
                        }
                    }
                    if (_isUnlockCombine)
                    {
                        //移除
                        for (int j = 0; j < _learnSkill.Length; j++)
                        {
                            // A required skill is removed unless the row also lists it among its
                            // products. Example: LearnSkill A|B and CombineSkill B|C with A and B
                            // learned removes A, keeps B and adds C.
                            bool _needRemove = true;
                            for (int k = 0; k < _combineSkill.Length; k++)
                            {
                                if (_combineSkill[k].Equals(_learnSkill[j]))
                                {
                                    _needRemove = false;
                                }
                            }
                            if (_needRemove)
                            {
                                // removePassive is not checked for duplicates, so a skill consumed
                                // by two matching rows is added twice.
                                removePassive.Add(_learnSkill[j]);
                            }
                        }
                        //添加
                        for (int j = 0; j < _combineSkill.Length; j++)
                        {
                            // Products already learned or already queued in newPassive are
                            // skipped, so newPassive holds each id once; neither output list is
                            // cleared first.
                            if (!GameModeManager.Instance.UIFightBase.LearnDic.ContainsKey(_combineSkill[j]))
                            {
                                if (!newPassive.Contains(_combineSkill[j]))
                                {
                                    newPassive.Add(_combineSkill[j]);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects passive data for every product of rows unlocked exactly at unlockChapter, keeping
    /// only entries marked NeedCombine == 1; ids with no passive entry are skipped, and a product
    /// listed by two rows appears twice.
    /// </summary>
    public List<PassiveData> GetPassiveByUnlockChapter(int unlockChapter)
    {
        List<PassiveData> _dataList1 = new List<PassiveData>();
        List<CombinePassiveData> _dataList2 = GetDtByUnlockChapter(unlockChapter);
        int _count2 = _dataList2.Count;
        for (int i = 0; i < _count2; i++)
        {
            string[] strs = ValueParseTool.ToStrs(_dataList2[i].CombineSkill, '|');
            for (int k = 0; k < strs.Length; k++)
            {
                PassiveData _data = RefPassiveDataList.Instance.Get(strs[k]);
                if (_data != null && _data.NeedCombine == 1)
                {
                    _dataList1.Add(_data);
                }
            }
        }
        return _dataList1;
    }

    /// <summary>
    /// Matches UnlockChapter exactly, not at-or-below.
    /// </summary>
    public List<CombinePassiveData> GetDtByUnlockChapter(int unlockChapter)
    {
        List<CombinePassiveData> _dataList = new List<CombinePassiveData>();
        int _count = refList.Count;
        for (int i = 0; i < _count; i++)
        {
            CombinePassiveData _data=refList[i];
            if (unlockChapter == _data.UnlockChapter)
            {
                _dataList.Add(_data);
            }
        }
        return _dataList;
    }

    /// <summary>
    /// A row is added once per token equal to skillId, so a row listing the same id twice is
    /// returned twice; the comparison is exact and case-sensitive.
    /// </summary>
    public List<CombinePassiveData> GetDtByLearnSkill(string skillId)
    {
        List<CombinePassiveData> _dataList = new List<CombinePassiveData>();
        int _count = refList.Count;
        for (int i = 0; i < _count; i++)
        {
            CombinePassiveData _data = refList[i];
            string[] strs = ValueParseTool.ToStrs(_data.LearnSkill, '|');
            for (int x = 0; x < strs.Length; x++)
            {
                if (strs[x].Equals(skillId))
                {
                    _dataList.Add(_data);
                }
            }
        }
        return _dataList;
    }
}

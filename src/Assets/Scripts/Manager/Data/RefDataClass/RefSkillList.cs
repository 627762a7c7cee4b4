/*
 * Holds the skill table and builds skill lists for play: filtered and sorted lists of active
 * skills, and random draws without repetition. The in-match draw combines this table with
 * RefSkillInfoList, skips skills that have no info row, and limits how often a skill can be
 * offered using the ids in _passiveSkillIdList and the skills the player already owns. A separate
 * draw picks one skill from a fixed set of ids. Add appends and InitLogout clears refList.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using IO.Operations;


public class RefSkillList : BaseRefDataSingleton<RefSkillList> {
    public void InitLogout() {
        refList.Clear();
    }

    protected override string AssetPath { get { return "Skill_List"; } }

    public List<RefSkill> refList = new List<RefSkill>();

    protected override void Add(string dt) {
        try {
            RefSkill[] list = JsonConvert.DeserializeObject<RefSkill[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }

    /// <summary>
    /// Linear scan on itemId that returns the first match or null.
    /// </summary>
    public RefSkill GetRefSkillBySkillId(int _SkillId) {
        for (int i = 0; i < refList.Count; i++) {
            if (refList[i].itemId == _SkillId) {
                return refList[i];
            }
        }
        return null;
    }

    public List<RefSkill> GetSortList(MySkillType _skillType, SkillTag _skillTag) {
        List<RefSkill> tempList = new List<RefSkill>();
        for (int i = 0; i < refList.Count; i++) {
            RefSkill temp = refList[i];
            if (temp != null) {
                // Only ACTIVE skills are kept, whatever type is passed. SkillTag.All skips the tag
                // test. Otherwise the enum name only has to appear somewhere inside the skillTag
                // string, so a name that is part of a longer tag also matches.
                if (temp.skillType == MySkillType.ACTIVE) {
                    if (_skillTag == SkillTag.All || temp.skillTag.Contains(_skillTag.ToString())) {
                        // SortNum is written onto the shared RefSkill row, so the value stays on
                        // the table entry after the call.
                        temp.SortNum = GetSortNum(temp);
                        tempList.Add(temp);
                    }
                }
            }
        }
        // This overload sorts descending by SortNum, while the SkillActiveType overload sorts
        // ascending.
        tempList.Sort((RefSkill1, RefSkill2) => RefSkill2.SortNum.CompareTo(RefSkill1.SortNum));
        return tempList;
    }

    public List<RefSkill> GetSortList(MySkillType _skillType, SkillActiveType _activeType) {
        List<RefSkill> tempList = new List<RefSkill>();
        for (int i = 0; i < refList.Count; i++) {
            RefSkill temp = refList[i];
            if (temp != null) {
                // SkillActiveType.NONE accepts every active type.
                if (_activeType == SkillActiveType.NONE || _activeType == temp.skillActiveType) {
                    if (temp.skillType == MySkillType.ACTIVE) {
                        tempList.Add(temp);
                        temp.SortNum = GetSortNum(temp);
                    }
                }
            }
        }
        tempList.Sort((RefSkill1, RefSkill2) => RefSkill1.SortNum.CompareTo(RefSkill2.SortNum));
        return tempList;
    }

    /// <summary>
    /// Returns 1 for every skill, so all SortNum values are equal and the sorts above do not
    /// separate rows. List.Sort is unstable, so refList order is not guaranteed to survive.
    /// </summary>
    public int GetSortNum(RefSkill refSkill) {
        return 1;
    }

    public List<RefSkill> GetRandomSkill(MySkillType _skillType, int _selectNum) {
        List<RefSkill> tempList = new List<RefSkill>();
        List<RefSkill> selectList = new List<RefSkill>();
        foreach (RefSkill refSkill in refList) {
            if (refSkill != null && refSkill.skillType == _skillType) {
                if (_skillType == MySkillType.ACTIVE) {
                    tempList.Add(refSkill);
                }
                else {
                    tempList.Add(refSkill);
                }
            }
        }
        // Draws without replacement: each pick is removed from tempList, so at most
        // min(_selectNum, candidates) skills come back and none twice. With 5 candidates and
        // _selectNum 3 you get 3 distinct skills; with 2 candidates you get 2.
        for (int i = 0; i < _selectNum && tempList.Count > 0; i++) {
            // UnityEngine.Random.Range with ints excludes the max, so index stays within tempList.
            int index = Random.Range(0, tempList.Count);
            RefSkill refSkill = tempList[index];
            selectList.Add(refSkill);
            tempList.Remove(refSkill);
        }
        return selectList;
    }

    public List<RefSkill> GetRandomSkill(MySkillType _skillType, int _selectNum, List<int> _passiveSkillIdList, PlayerCtrl targetPC) {
       
        List<RefSkill> tempList = new List<RefSkill>();
        List<RefSkill> selectList = new List<RefSkill>();

        // Until GuideLevel reaches 2, the pool is the three fixed skills 2103, 2104 and 5004, with
        // none of the limits below applied.
        if(GameDataManager.GuideLevel < 2){
            tempList.Add(GetRefSkillBySkillId(2103));
            tempList.Add(GetRefSkillBySkillId(2104));
            tempList.Add(GetRefSkillBySkillId(5004));
        }else{
        foreach (RefSkill refSkill in refList) {
            if (refSkill != null) {
                // Skills without a RefSkillInfo row are never offered.
                RefSkillInfo refSkillInfo = RefSkillInfoList.Instance.GetRefSkillInfoBySkillId(refSkill.itemId);
                if (refSkillInfo != null) {
                    // A passive skill stays in the pool while its skillId occurs fewer than 3
                    // times in _passiveSkillIdList. Two earlier copies still allow it, and a third
                    // removes it.
                    if (refSkill.skillType == MySkillType.PASSIVE) {
                        int skillNum = 0;
                        foreach (int skillId in _passiveSkillIdList) {
                            if (refSkillInfo.skillId == skillId) {
                                skillNum++;
                            }
                        }
                        if (skillNum < 3) {
                            tempList.Add(refSkill);
                        }
                    }
                    else {
                        // A non-passive skill is offered only if the player already owns its
                        // skillId, and then only while that id occurs fewer than 2 times in
                        // _passiveSkillIdList.
                        if (CheckSkillInPlayer(targetPC, refSkillInfo.skillId)) {
                            int skillNum = 0;
                            foreach (int skillId in _passiveSkillIdList) {
                                if (refSkillInfo.skillId == skillId) {
                                    skillNum++;
                                }
                            }
                            if (skillNum < 2) {
                                tempList.Add(refSkill);
                            }
                        }
                    }
                }
            }
        }
            }
        for (int i = 0; i < _selectNum && tempList.Count > 0; i++) {
            int index = Random.Range(0, tempList.Count);
            RefSkill refSkill = tempList[index];
            selectList.Add(refSkill);
            tempList.Remove(refSkill);
        }
        return selectList;
    }

    public RefSkill GetRandomSkillForBean(MySkillType _skillType) {
        List<RefSkill> tempList = new List<RefSkill>();
        foreach (RefSkill refSkill in refList) {
            // Only skills with an info row and the requested type enter the pool, and then only
            // those with itemId 5007, 5012 or 5013.
            if (refSkill != null && RefSkillInfoList.Instance.GetRefSkillInfoBySkillId(refSkill.itemId) != null && refSkill.skillType == _skillType) {
                if(refSkill.itemId!=5013 && refSkill.itemId!=5012 && refSkill.itemId!=5007)
                    continue;
                tempList.Add(refSkill);
            }
        }
        // At least one such skill must exist. With an empty pool, Random.Range(0, 0) returns 0 and
        // indexing the empty list throws ArgumentOutOfRangeException.
        return tempList[Random.Range(0, tempList.Count)];
    }

    /// <summary>
    /// Linear search of the player's SkillIDList. pc and its ppData must be non-null.
    /// </summary>
    private bool CheckSkillInPlayer(PlayerCtrl pc, int targetID) {
        foreach (int id in pc.ppData.SkillIDList) {
            if (targetID == id) {
                return true;
            }
        }

        return false;
    }
}

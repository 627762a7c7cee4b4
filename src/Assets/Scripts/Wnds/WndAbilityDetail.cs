/*
 * Recipe detail panel for one skill. The header shows the skill's name, description and icon, or a
 * "? ? ?" placeholder when locked. The grid lists each ingredient passive from a '|'-separated
 * string, with a plus object between neighbours. Ingredient items and plus objects are pooled in
 * two queues. Hide returns every grid child to one of the queues and moves it out of the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

public class WndAbilityDetail : MonoBehaviour
{
    public TextMeshProUGUI Txt_Title;
    public Image Icon;
    public TextMeshProUGUI CombineSkillName;
    public TextMeshProUGUI CombineSkillDesc;
    public TextMeshProUGUI Txt_GetWay;
    public TextMeshProUGUI Txt_Tip;
    public GameObject ItemPrefab;
    public GameObject Plus;
    public Transform GridTrans;
    public GameObject CloseBtn;
    public GameObject Empty;

    /// <summary>
    /// _queue holds idle ingredient items and _plusQueue holds idle plus separators; Hide fills
    /// both.
    /// </summary>
    Queue<WndAbilityDetailItem> _queue = new Queue<WndAbilityDetailItem>();
    Queue<GameObject> _plusQueue = new Queue<GameObject>();

    void Start()
    {
        CommonFunction.SetButtonClick(CloseBtn, Close);
    }


    /// <summary>
    /// RefreshData does not clear the grid first. It relies on Close having run Hide, otherwise the
    /// new entries are appended after the old ones.
    /// </summary>
    public void RefreshData(PassiveData passive, string learnSkill, bool isLock)
    {
        CommonFunction.SetText(Txt_Title, 2178);
        Txt_GetWay.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2171);
        Txt_Tip.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2172);
        if (!isLock)
        {
            Empty.SetActive(false);
            CombineSkillName.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(passive);
            CombineSkillDesc.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDesc(passive, "");
            Icon.transform.parent.gameObject.SetActive(true);
            Icon.sprite = CommonFunction.loadSprite(passive.Icon_Id);
        }
        else
        {
            Empty.SetActive(true);
            Icon.transform.parent.gameObject.SetActive(false);
            CombineSkillName.text = "? ? ?";
            CombineSkillDesc.text = "";
        }
        // An input of "a|b|c" gives three items. A plus follows every item except the last (i <
        // passiveSize - 1), so two plus objects are added.
        string[] passiveArray = ValueParseTool.ToStrs(learnSkill, '|');
        int passiveSize = passiveArray.Length;
        for (int i = 0; i < passiveSize; i++)
        {
            PassiveData dt = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.Get(passiveArray[i]);

            bool hasLearn = false;
            // While the skill is locked, every ingredient is shown as unlearned without looking up
            // its learned state.
            if (!isLock)
            {
                hasLearn = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetHasLearn(dt.Id);
            }

            WndAbilityDetailItem item = null;
            if (_queue.Count > 0)
            {
                item = _queue.Dequeue();
            }
            if (item == null)
            {
                item = Instantiate(ItemPrefab).GetComponent<WndAbilityDetailItem>();
            }
            item.transform.SetParent(GridTrans);
            item.transform.localScale = Vector3.one;
            item.gameObject.SetActive(true);
            item.SetData(dt, hasLearn);
            if (i < passiveSize - 1)
            {
                GameObject plus = null;
                if (_plusQueue.Count > 0)
                {
                    plus = _plusQueue.Dequeue();
                }
                if (plus == null)
                {
                    plus = Instantiate(Plus);
                }
                plus.SetActive(true);
                plus.transform.SetParent(GridTrans);
                plus.transform.localScale = Vector3.one;
            }
        }
    }

    private void Hide()
    {
        // Any grid child without WndAbilityDetailItem is treated as a plus separator and goes to
        // _plusQueue.
        while (GridTrans.childCount > 0)
        {
            Transform t = GridTrans.GetChild(0);
            WndAbilityDetailItem continueItem = t.GetComponent<WndAbilityDetailItem>();
            if (continueItem == null)
            {
                _plusQueue.Enqueue(t.gameObject);
            }
            else
            {
                _queue.Enqueue(continueItem);
            }
            t.SetParent(GridTrans.parent);
            t.gameObject.SetActive(false);
        }
    }

    private void Close(GameObject go)
    {
        Hide();
        this.gameObject.SetActive(false);
    }
}

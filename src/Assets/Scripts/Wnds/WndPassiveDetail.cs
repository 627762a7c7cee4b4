/*
 * Detail panel for a passive without a recipe. It shows the name, description and icon, or a "? ?
 * ?" placeholder with an empty description when locked. The close button only hides the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class WndPassiveDetail : MonoBehaviour
{
    public TextMeshProUGUI Txt_Title;
    public Image Icon;
    public TextMeshProUGUI CombineSkillName;
    public TextMeshProUGUI CombineSkillDesc;
    public GameObject CloseBtn;
    public GameObject Empty;
    void Start()
    {
        CommonFunction.SetButtonClick(CloseBtn, Close);
    }
    /// <summary>
    /// Both branches set the Icon parent and the Empty marker explicitly, so a panel reused for a
    /// different skill never keeps the previous state.
    /// </summary>
    public void RefreshData(PassiveData passive, bool isLock)
    {
        CommonFunction.SetText(Txt_Title, 2178);
        if (isLock)
        {
            CombineSkillName.text = "? ? ?";
            CombineSkillDesc.text = "";
            Icon.transform.parent.gameObject.SetActive(false);
            Empty.SetActive(true);
        }
        else
        {
            CombineSkillName.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(passive);
            CombineSkillDesc.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDesc(passive, "");
            Icon.transform.parent.gameObject.SetActive(true);
            Empty.SetActive(false);
            Icon.sprite = CommonFunction.loadSprite(passive.Icon_Id);
        }

    }
    private void Close(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}

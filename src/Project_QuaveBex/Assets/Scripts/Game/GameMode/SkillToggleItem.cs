/*
 * One selectable passive in NineSkillsPanel. Init fills the icon, name and description, starts
 * unchecked and binds the click. Each click asks the panel to toggle this item and shows the check
 * mark only if the item is now selected.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkillToggleItem : UIPassiveItem
{
    public GameObject toggleImgObj;

    private NineSkillsPanel _skillPanel;

    public override void Init(PassiveData dt, SkillPanelBase panel)
    {
        _dt = dt;
        _skillPanel = (NineSkillsPanel)panel;

        Image.sprite = CommonFunction.loadSprite(dt.Icon_Id);
        NameTxt.text = RefPassiveDataList.Instance.GetName(dt);
        DescTxt.text = RefPassiveDataList.Instance.GetDesc(dt, RefPassiveDataList.Instance.GetDescValue(dt.Type, dt.Value, dt.Value2).ToArray());

        CommonFunction.SetButtonClick(gameObject, OnClick);

        toggleImgObj.SetActive(false);

        CheckAddition(_dt.Id);
    }

    public override void OnClick(GameObject go)
    {
        toggleImgObj.SetActive(_skillPanel.SetChosen(this));
    }
}

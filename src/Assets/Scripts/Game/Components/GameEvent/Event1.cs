/*
 * Builds a three-choice event panel from event data. Init parses each non-empty EventItem string
 * into an EventAction in a three-slot array, fills the matching button's text, and shows an
 * equipment icon when the choice grants a weapon or armor. Clicking a button passes that slot's
 * action, the current title and the formatted choice description to ResultPanel, then hides this
 * panel. Init must run before any click, because the handlers index into the array it creates.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Event1 : EventBase
{
    public GameObject Btn1;
    public Image Btn1Img;
    public TextMeshProUGUI Btn1Txt;

    public GameObject Btn2;
    public Image Btn2Img;
    public TextMeshProUGUI Btn2Txt;

    public GameObject Btn3;
    public Image Btn3Img;
    public TextMeshProUGUI Btn3Txt;

    public Event1Result ResultPanel;

    protected GameEventData _dt;

    /// <summary>
    /// Slot 0..2 matches Btn1..Btn3; a slot stays null when its item string is empty, and that
    /// button is hidden.
    /// </summary>
    protected GameEventData.EventAction[] _event = null;

    private void Awake()
    {
        // Handlers are bound once here, so Init can reload different event data without rebinding.
        CommonFunction.SetButtonClick(Btn1, Btn1Click);
        CommonFunction.SetButtonClick(Btn2, Btn2Click);
        CommonFunction.SetButtonClick(Btn3, Btn3Click);
    }

    public override void Init(WndEvent wndEvent, GameEventData dt)
    {
        base.Init(wndEvent, dt);
        _dt = dt;
        _event = new GameEventData.EventAction[3];

        if (!string.IsNullOrEmpty(dt.EventItem1))
        {
            _event[0] = new GameEventData.EventAction(_dt.EventItem1);
            Btn1Txt.text = dt.GetChoice1(_event[0].ChoiceFormat);
            SetBtnImg(Btn1Img, Btn1Txt, _event[0]);
            CommonFunction.SetObjActive(Btn1, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn1, false);
        }

        if (!string.IsNullOrEmpty(dt.EventItem2))
        {
            _event[1] = new GameEventData.EventAction(_dt.EventItem2);
            Btn2Txt.text = dt.GetChoice2(_event[1].ChoiceFormat);
            SetBtnImg(Btn2Img, Btn2Txt, _event[1]);
            CommonFunction.SetObjActive(Btn2, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn2, false);
        }

        if (!string.IsNullOrEmpty(dt.EventItem3))
        {
            _event[2] = new GameEventData.EventAction(_dt.EventItem3);
            Btn3Txt.text = dt.GetChoice3(_event[2].ChoiceFormat);
            SetBtnImg(Btn3Img, Btn3Txt, _event[2]);
            CommonFunction.SetObjActive(Btn3, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn3, false);
        }
    }

    private void SetBtnImg(Image _img, TextMeshProUGUI _txt, GameEventData.EventAction _event)
    {
        // Only the first action decides the icon; weapon and armor choices look up the equipment
        // table by the first value.
        if (_event.Action[0] == GameEventData.ActionType.Weapon || _event.Action[0] == GameEventData.ActionType.Armor)
        {
            EquipData equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(_event.Value[0]);
            if (equip != null)
            {
                CommonFunction.SetIcon(_img, equip.IconName);
                _img.gameObject.SetActive(true);
            }
            else
            {
                _img.gameObject.SetActive(false);
            }
        }
        else
        {
            _img.gameObject.SetActive(false);
        }
        // The text width depends on whether the icon ended up visible: 180 beside an icon, 300
        // without. For example, a material choice hides the icon, so its text gets 300.
        _txt.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _img.gameObject.activeSelf ? 180f : 300f);
        // Rebuilds the button's layout right away so the parent reflows to the new text width in
        // the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_img.transform.parent as RectTransform);
    }

    private void Btn1Click(GameObject go)
    {
        // The title is read before Close hides this panel; the result panel then owns the rest of
        // the flow.
        ResultPanel.OnOpen(_event[0], TitleTxt.text, _dt.GetChoice1Desc(_event[0].DescFormat));
        Close();
    }

    private void Btn2Click(GameObject go)
    {
        ResultPanel.OnOpen(_event[1], TitleTxt.text, _dt.GetChoice2Desc(_event[1].DescFormat));
        Close();
    }

    private void Btn3Click(GameObject go)
    {
        ResultPanel.OnOpen(_event[2], TitleTxt.text, _dt.GetChoice3Desc(_event[2].DescFormat));
        Close();
    }
}

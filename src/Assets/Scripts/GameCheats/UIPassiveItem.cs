/*
 * Shows one offered passive in a choice panel. When tapped, it hides that panel and opens the
 * panel's confirm panel on this passive. It also shows the icon and quality frame of the equipped
 * item that carries the same passive, if there is one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIPassiveItem : MonoBehaviour
{
    public Image Image;
    public Image ImageBg;
    public TMPro.TextMeshProUGUI NameTxt;
    public TMPro.TextMeshProUGUI DescTxt;

    [Header("装备加成提示")] public GameObject goAddition;
    public Image imgEquipQuality;
    public Image imgEquipIcon;

    protected PassiveData _dt;
    private SkillPanelBase _panel;

    public PassiveData Dt
    {
        get { return _dt; }
    }

    /// <summary>
    /// Init must run before a tap, because OnClick uses the panel and data stored here.
    /// </summary>
    public virtual void Init(PassiveData dt, SkillPanelBase panel)
    {
        _dt = dt;
        _panel = panel;
        Image.sprite = CommonFunction.loadSprite(dt.Icon_Id);
        NameTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(dt);
        DescTxt.text = BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetDesc(dt, BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance
            .GetDescValue(dt.Type,dt.Value,dt.Value2).ToArray());
        DescTxt.GetComponent<TextFieldAdapte>().Refresh();
        CommonFunction.SetButtonClick(gameObject, OnClick);
        CheckAddition(_dt.Id);
    }

    protected void CheckAddition(string Id)
    {
        // Looks for an equipment passive entry with this id. If none is found, the equipment hint
        // is hidden; otherwise the equipment's icon and quality image are set from the equip
        // table.
        EquipComponent.PassiveInfo info = PlayerCtrl.LocalPlayerInstance.WponComponent.PassiveData.Find(i => i.PassiveId == Id);
        if (info == null)
        {
            CommonFunction.SetObjActive(goAddition, false);
        }
        else
        {
            CommonFunction.SetObjActive(goAddition, true);
            //添加显示装备背景
            EquipData equipData = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(info.EquipId);
            CommonFunction.SetIcon(imgEquipIcon, equipData.IconName);
            CommonFunction.SetIcon(imgEquipQuality, CommonFunction.GetQualityImgName(equipData.Quality, false));
        }
    }

    public virtual void OnClick(GameObject go)
    {
        // The choice panel is hidden here; the confirm panel's Close later calls CheckPassiveItem
        // on it.
        _panel.gameObject.SetActive(false);
        _panel.SkillConfirmPanel.OnOpen(_panel, _dt);
    }
}

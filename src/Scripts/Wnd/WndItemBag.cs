/*
 * A bag slot for one equipment item that works in two modes. SetData gives mode 0, the plain bag,
 * where a tap opens the equipment info and clears the new-item mark. SetCombineData gives mode 1,
 * where a tap selects or deselects the item in the combine window, and locked slots ignore taps.
 * Clear blanks the slot and drops its data.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndItemBagMono : MonoBehaviour
{
	public Image imgIcon;
	public Image imgLvl;
	public TextMeshProUGUI txtLvl;
	public Image imgType;
	public Image imgQuality;
	public GameObject goCheck;
	public GameObject goLock;
	public GameObject goCanUse;

	[Space]
	public GameObject goUpgradable;

	/// <summary>
	/// 0 for the bag view, 1 for combine selection; the tap handler branches on it.
	/// </summary>
	int itemType;
	public EquipInfo data { get; private set; }
	bool isCheck;

    private void Awake()
    {
		// The quality frame is the tap target.
		CommonFunction.SetButtonClick(imgQuality.gameObject, delegate(GameObject go) {
			if (itemType == 0)
            {
                BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.SetData(data);
				CommonFunction.SetObjActive(goCanUse, false);
            }
			else if (itemType == 1)
            {
                if (goLock != null && goLock.activeSelf)
                    return;
                if (!isCheck)
                    BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.Select(data);
                else
                    BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.Inverse(data);
            }
        });
    }

    public void SetData(EquipInfo _info)
    {
        this.data = _info;

        this.itemType = 0;
		CommonFunction.SetIcon(this.imgIcon, _info.Data.IconName);
		CommonFunction.SetEnable(this.imgLvl, false);
		CommonFunction.SetText(this.txtLvl, "Lv." + _info.Lvl);
		CommonFunction.SetIcon(this.imgQuality, CommonFunction.GetQualityImgName(this.data.Data.Quality));
		CommonFunction.SetIcon(this.imgType, CommonFunction.GetEquipTypeIcon(this.data.Data.EquipType));
		CommonFunction.SetObjActive(this.goCanUse, CommonFunction.CheckNewEquipFlag(this.data.Id));

		if (goUpgradable)
			goUpgradable.SetActive(data.CanUpgrade);
    }

	public void SetCombineData(EquipInfo _info, EquipInfo _chosenInfo, bool _check, bool _canCombine)
    {
        isCheck = _check;

		// SetData resets itemType to 0, so the mode must be set after it.
		SetData(_info);
        this.itemType = 1;
		CommonFunction.SetObjActive(this.goCheck, this.isCheck);
		CommonFunction.SetObjActive(this.goCanUse, _canCombine);
        // A checked slot is never locked. An unchecked one is locked only when another item is
        // chosen and this one cannot combine with it.
        if (this.isCheck)
			CommonFunction.SetObjActive(this.goLock, false);
        else
			CommonFunction.SetObjActive(this.goLock, (_chosenInfo != null) ? !_info.CanCombine(_chosenInfo) : false);
    }

    public void Clear()
    {
        this.data = null;
		CommonFunction.SetEnable(this.imgIcon, false);
		CommonFunction.SetEnable(this.imgLvl, false);
		CommonFunction.SetText(this.txtLvl, "");
		CommonFunction.SetEnable(this.imgQuality, false);
		CommonFunction.SetEnable(this.imgType, false);
		CommonFunction.SetObjActive(this.goCanUse, false);
		CommonFunction.SetObjActive(this.goLock, false);
		CommonFunction.SetObjActive(this.goCheck, false);
		CommonFunction.SetObjActive(this.goUpgradable, false);
	}
}

/*
 * References that WndEquipResolve fills: the mask and the resolve button take clicks, and the rest
 * show the item, the amounts and the material icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndEquipResolveMono : BaseMono
{
    public GameObject goMask;
    public WndItemRewardMono itemEquip;
    public TextMeshProUGUI txtDesc;

    public TextMeshProUGUI txtGold;
    public Image imgMaterial;
    public TextMeshProUGUI txtMaterial;

    public GameObject btnResolve;
    public TextMeshProUGUI txtResolve;
}

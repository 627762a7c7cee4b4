/*
 * Holds the inspector references the equipment-detail popup reads: item display, texts, effect
 * root, the equip, unequip and resolve buttons, and the upgrade cost block of gold and material.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndNewEquipInfoMono : BaseMono
{
    public GameObject goMask;
    public WndItemRewardMono itemEquip;
    public TextMeshProUGUI txtLvl;
    public TextMeshProUGUI txtAttr;
    public TextMeshProUGUI txtDesc;
    public GameObject goEffect;

    [Space]
    public GameObject btnEquip;
    public TextMeshProUGUI txtEquip;
    public GameObject btnUnequip;
    public GameObject btnResolve;

    [Space]
    public GameObject btnUpgrade;
    public TextMeshProUGUI txtUpgrade;
    public TextMeshProUGUI txtGold;
    public Image imgMaterial;
    public TextMeshProUGUI txtMaterial;
}

/*
 * References one equipment slot draws into, plus the marker shown while exchanging.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndNewEquipItemMono : BaseMono
{
    public Image imgIcon;
    public Image imgQuality;
    public Image imgType;
    public TextMeshProUGUI txtLvl;
    public GameObject objEquipFull;
}

/*
 * Holds an upgrade window's close object, title and description texts, two hero displays of icon,
 * name and level, and diamond and ads buttons with their texts.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewUpgradeMono : BaseMono
{
    public GameObject objClose;
    
    public TextMeshProUGUI txtTitleName_Language;
    public TextMeshProUGUI txtTitleDesc_Language;

    public Image imgHeroIcon_1;
    public TextMeshProUGUI txtHeroName_1;
    public TextMeshProUGUI txtHeroLvl_1;

    public Image imgHeroIcon_2;
    public TextMeshProUGUI txtHeroName_2;
    public TextMeshProUGUI txtHeroLvl_2;

    public GameObject btnDiamond;
    public TextMeshProUGUI txtDiamon;

    public GameObject btnAds;
    public TextMeshProUGUI txtAds_Language;
}

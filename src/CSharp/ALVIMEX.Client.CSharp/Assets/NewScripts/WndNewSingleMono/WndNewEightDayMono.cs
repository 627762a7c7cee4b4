/*
 * Holds references for a day-reward window and its day entries. WndNewEightDayMono is split across
 * two partial declarations in this file, and the compiler merges them into one class. That makes
 * dayItem_1 to dayItem_7 fields of a single type, next to the get, disabled-get and double-get
 * buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewEightDayItemMono : BaseMono
{
    /// <summary>
    /// Plain integer id carried with the entry; nothing in this file reads it.
    /// </summary>
    public int itemId;
    
    public Image imgItemIcon;
    public TextMeshProUGUI txtItemCount;
    public TextMeshProUGUI txtItemName;
    
    public GameObject objItemHadGet;
    public TextMeshProUGUI txtItemHadGet_Language;

    public GameObject objToggleSign;
}

public partial class WndNewEightDayMono : BaseMono
{
    public TextMeshProUGUI txtTitleName_Language;
    
    public GameObject objClose;
    
    public GameObject objGet;
    public TextMeshProUGUI txtGet_Language;
    
    public GameObject objGetDisable;
    public TextMeshProUGUI txtGetDisable_Language;

    public GameObject objDoubleGet;
    public TextMeshProUGUI txtDoubleGet_Language;
    
    public WndNewEightDayItemMono dayItem_1;
    public WndNewEightDayItemMono dayItem_2;
    public WndNewEightDayItemMono dayItem_3;
}

public partial class WndNewEightDayMono : BaseMono
{
    public WndNewEightDayItemMono dayItem_4;
    public WndNewEightDayItemMono dayItem_5;
    public WndNewEightDayItemMono dayItem_6;
    public WndNewEightDayItemMono dayItem_7;
}

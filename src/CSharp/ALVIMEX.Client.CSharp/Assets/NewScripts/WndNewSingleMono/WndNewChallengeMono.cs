/*
 * Holds references for a challenge window and for its entries. The window has close, battle, ads
 * and disabled buttons with label texts and a tips text. It holds five entries, each with toggle,
 * lock, currency, get and disabled widgets.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the challenge window; itemIndex and itemValue are plain integers carried with the
/// entry's widgets, and nothing in this file reads them.
/// </summary>
public class WndNewChallengeItemMono : BaseMono
{
    public int itemIndex;
    public int itemValue;
    public TextMeshProUGUI txtItemName;
    
    public GameObject objItemToggle;
    public GameObject objItemLock;

    public GameObject objCurrency;
    public TextMeshProUGUI txtCurrency;

    public GameObject btnGet;
    public TextMeshProUGUI txtGetName;
    
    public GameObject btnDisable;
    public TextMeshProUGUI txtDisableName;
}

public class WndNewChallengeMono : BaseMono
{
    public GameObject btnClose;
    public TextMeshProUGUI txtCloseName;
    
    public GameObject btnBattle;
    public TextMeshProUGUI txtBattleName;
    
    public GameObject btnAds;
    public TextMeshProUGUI txtAdsName;
    
    public GameObject btnDisable;
    public TextMeshProUGUI txtDisableName;
    
    public TextMeshProUGUI txtTips;
    
    /// <summary>
    /// The five entries are separate fields rather than an array, so any code that walks them has
    /// to name each one.
    /// </summary>
    public WndNewChallengeItemMono item_1;
    public WndNewChallengeItemMono item_2;
    public WndNewChallengeItemMono item_3;
    public WndNewChallengeItemMono item_4;
    public WndNewChallengeItemMono item_5;
}

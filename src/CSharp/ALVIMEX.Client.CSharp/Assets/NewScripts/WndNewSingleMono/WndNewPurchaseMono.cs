/*
 * Declares the view holders for a purchase window and its slots. The window holds close controls,
 * three gift slots that share one layout, one gift slot with a second layout, six plain item slots
 * and a title. Each slot class keeps only inspector references plus a serialized itemId string,
 * with no behaviour of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewPurchaseGiftItemMono : BaseMono
{
    /// <summary>
    /// Public and serialized, so each slot instance can be given its own itemId in the inspector;
    /// the second gift layout and the item layout each declare their own copy.
    /// </summary>
    public string itemId;

    public TextMeshProUGUI txtGiftName;
    public TextMeshProUGUI txtGiftTips_Language;
    public TextMeshProUGUI txtAds_Language;

    public TextMeshProUGUI txtCT_1;
    public TextMeshProUGUI txtCT_2;
    
    public Image imgHeroIcon;
    public TextMeshProUGUI txtHeroName;
    
    public Image imgArmsIcon;
    public TextMeshProUGUI txtArmsName;
    
    public GameObject btnBuy;
    public TextMeshProUGUI txtBuyPrice;
    
    public GameObject objTimes;
    public TextMeshProUGUI txtTimes_Language;
    public TextMeshProUGUI txtTimes;
}

public partial class WndNewPurchaseGiftItemMono2 : BaseMono
{
    public string itemId;

    public TextMeshProUGUI txtGiftTitle_Language;
    public TextMeshProUGUI txtGiftName_Language;
    public TextMeshProUGUI txtGiftTips_1;
    public TextMeshProUGUI txtGiftTips_2;
    public TextMeshProUGUI txtGiftBuyPrice;
    public GameObject btnGiftBuy;
}

public partial class WndNewPurchaseMono : BaseMono
{
    public GameObject objClose;
    public GameObject objCloseBg;

    /// <summary>
    /// The three numbered gift slots share WndNewPurchaseGiftItemMono, while objGift_999 uses the
    /// separate WndNewPurchaseGiftItemMono2 layout.
    /// </summary>
    public WndNewPurchaseGiftItemMono objGift_1;
    public WndNewPurchaseGiftItemMono objGift_2;
    public WndNewPurchaseGiftItemMono objGift_3;

    public WndNewPurchaseGiftItemMono2 objGift_999;
}

public partial class WndNewPurchaseItemMono : BaseMono
{
    public string itemId;
    
    public TextMeshProUGUI txtBuyName;
    public TextMeshProUGUI txtItemValue;
    public TextMeshProUGUI txtItemValue2;
    public TextMeshProUGUI txtItemPrice;
}


public partial class WndNewPurchaseMono : BaseMono
{
    public WndNewPurchaseItemMono objItem_1;

    public WndNewPurchaseItemMono objItem_2;

    public WndNewPurchaseItemMono objItem_3;

    public WndNewPurchaseItemMono objItem_4;

    public WndNewPurchaseItemMono objItem_5;

    public WndNewPurchaseItemMono objItem_6;

    public TextMeshProUGUI txtTitleName;
}

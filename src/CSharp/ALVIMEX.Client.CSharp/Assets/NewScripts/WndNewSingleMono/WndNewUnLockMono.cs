/*
 * Holds an unlock window's title, a parent object, item name, description and three parameter
 * texts, an OK button with its label, and an ads button with reward text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewUnLockMono : BaseMono
{
    public TextMeshProUGUI txtTitleName;

    public GameObject objParent;
    public TextMeshProUGUI txtItemName;
    public TextMeshProUGUI txtItemDesc;
    public TextMeshProUGUI txtItemParam_1;
    public TextMeshProUGUI txtItemParam_2;
    public TextMeshProUGUI txtItemParam_3;

    public GameObject objOK;
    public TextMeshProUGUI txtOK_Language;

    public GameObject objAds;
    public TextMeshProUGUI txtAdsReward;

}

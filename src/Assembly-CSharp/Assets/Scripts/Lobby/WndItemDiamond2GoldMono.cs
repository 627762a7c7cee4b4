/*
 * Inspector references for one diamond-to-gold offer, filled and wired by WndItemDiamond2Gold.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndItemDiamond2GoldMono : MonoBehaviour
{
    #region 
    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtDiamond;

    public GameObject goBtn;
    #endregion
}

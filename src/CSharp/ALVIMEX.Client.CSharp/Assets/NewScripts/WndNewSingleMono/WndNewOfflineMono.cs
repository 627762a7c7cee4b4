/*
 * Holds an offline window's title, description and gold amount texts, a close object, and diamond
 * and ads buttons with their label texts.
 */
using TMPro;
using UnityEngine;

public partial class WndNewOfflineMono : BaseMono
{
    public TextMeshProUGUI txtTitleName;
    public TextMeshProUGUI txtTitleDesc;
    public TextMeshProUGUI txtGoldNum;
    
    public GameObject objClose;
    
    public GameObject objDiamond;
    public TextMeshProUGUI txtDiamond_Language;
    
    public GameObject objAds;
    public TextMeshProUGUI txtAds_Language;
}

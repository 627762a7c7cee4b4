/*
 * Holds a ticket window's close object, its diamond and ads buttons with their texts, and its
 * title and description texts.
 */
using TMPro;
using UnityEngine;

public partial class WndNewTicketMono : BaseMono
{
    public GameObject objClose;
    
    public GameObject btnDiamond;
    public TextMeshProUGUI txtDiamond;

    public GameObject btnAds;
    public TextMeshProUGUI txtAds_Language;
    
    public TextMeshProUGUI txtTitleName_Language;
    public TextMeshProUGUI txtTitleDesc_Langugae;
    
}

/*
 * Holds references for a rank window with two toggled panels, and for one rank row. Each panel has
 * a grid, a row object and a separate self row, objSelf_1 or objSelf_2. A row has three rank
 * objects and number, player, rank and value texts.
 */
using TMPro;
using UnityEngine;

public partial class WndNewRankItemMono : BaseMono
{
    public GameObject objRank_1;
    public GameObject objRank_2;
    public GameObject objRank_3;

    public TextMeshProUGUI txtRankNum;
    public TextMeshProUGUI txtRankPlayerName;
    public TextMeshProUGUI txtRankName;
    public TextMeshProUGUI txtRankValue;
}

public partial class WndNewRankMono : BaseMono
{
    public GameObject btnClose;
    public GameObject btnCloseBg;
    
    public TextMeshProUGUI txtTitleName;
    
    public TextMeshProUGUI txtRank_Language;

    public TextMeshProUGUI txtName_Language;

    public TextMeshProUGUI txtSorce_Language;
    
    public GameObject objToggle_1;
    public GameObject objToggleBg_1;
    public TextMeshProUGUI txtToggleName_1;
    
    public GameObject objToggle_2;
    public GameObject objToggleBg_2;
    public TextMeshProUGUI txtToggleName_2;
    
    /// <summary>
    /// Panel 1 pairs with toggle 1 and panel 2 with toggle 2 only by their numbering; nothing in
    /// this file links them.
    /// </summary>
    public GameObject objPanel_1;
    public GameObject objGrid_1;
    public WndNewRankItemMono objItem_1;
    public WndNewRankItemMono objSelf_1;
    
    public GameObject objPanel_2;
    public GameObject objGrid_2;
    public WndNewRankItemMono objItem_2;
    public WndNewRankItemMono objSelf_2;
}

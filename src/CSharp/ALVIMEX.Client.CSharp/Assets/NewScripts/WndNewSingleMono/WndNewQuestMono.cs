/*
 * Holds references for a quest window with two toggled tabs, and for one quest entry. The first
 * tab pairs a scroll object with a grid and a single entry, objItem_1. The second tab uses a
 * SuperScrollView LoopGridView instead. Each entry has get, gray and disabled button states.
 */
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewQuestItemMono : BaseMono
{
    public Image imgIcon_1;
    public Image imgIcon_2;
    public Image imgIcon_3;
    
    public TextMeshProUGUI txtQuestName;
    public TextMeshProUGUI txtQuestDesc;
    public Image imgQuestCountFill;
    public TextMeshProUGUI txtQuestCountFill;
    
    /// <summary>
    /// The get button shows a price with a gold or diamond icon, and the gray button repeats that
    /// layout; btnDisable has only a label.
    /// </summary>
    public GameObject btnGet;
    
    public GameObject imgGet_Gold;
    public GameObject imgGet_Diamond;
    
    public TextMeshProUGUI txtGet_Language;
    public TextMeshProUGUI txtGet_Price;

    public GameObject btnGray;
    
    public GameObject imgGray_Gold;
    public GameObject imgGray_Diamond;

    public TextMeshProUGUI txtGray_Language;
    public TextMeshProUGUI txtGray_Price;
    
    public GameObject btnDisable;
    public TextMeshProUGUI txtDisable_Language;
}

public partial class WndNewQuestMono : BaseMono
{
    public GameObject btnClose;
    public TextMeshProUGUI txtTitleName_Language;
    
    public TextMeshProUGUI txtToggle1_Language;
    public TextMeshProUGUI txtToggle2_Language;
    
    public GameObject objToggle_1;
    public GameObject objToggleBg_1;
    /// <summary>
    /// Each tab has its own red dot object next to its toggle and background.
    /// </summary>
    public GameObject objRedDot_1;
    
    public GameObject objToggle_2;
    public GameObject objToggleBg_2;
    public GameObject objRedDot_2;

    public GameObject objScroll_1;
    public GameObject objGrid_1;
    public WndNewQuestItemMono objItem_1;

    public GameObject objScroll_2;
    public LoopGridView LoopScrollView;
}

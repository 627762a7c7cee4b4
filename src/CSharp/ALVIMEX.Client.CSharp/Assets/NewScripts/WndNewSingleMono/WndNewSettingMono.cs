/*
 * Holds a settings window's close objects, music and background-music Toggles with name and state
 * texts, language toggles and text, and a buy button with its label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewSettingMono : BaseMono
{
    public GameObject objClose;
    public GameObject objCloseBg;
    
    public Toggle objToggleMusic;
    public TextMeshProUGUI txtMusic_Language;
    public TextMeshProUGUI txtMusicState_Language;

    public Toggle objToggleMusicBg;
    public TextMeshProUGUI txtMusicBg_Language;
    public TextMeshProUGUI txtMusicBgState_Language;
    
    /// <summary>
    /// Space only adds a gap above txtLanguage in the Inspector.
    /// </summary>
    [Space]
    public TextMeshProUGUI txtLanguage;
    
    public Toggle objToggleChinese;
    public Toggle objToggleEnglish;
    
    public Toggle objToggleChinese2;
    
    public GameObject objBuy;
    public TextMeshProUGUI txtBuy_Language;
}

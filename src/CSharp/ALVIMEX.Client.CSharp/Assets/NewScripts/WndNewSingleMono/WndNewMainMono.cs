/*
 * Holds inspector-assigned references to the main screen's text, images, buttons and red-point
 * markers, spread over three partial declarations of one class. Apart from OpenAsMdiWnd, which
 * passes the open event on to the WndNewMain singleton paired with this view type, the class only
 * stores references.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewMainMono : BaseMono
{
    public InputField inputFieldPlayerName;
    
    public TextMeshProUGUI txtLv;
    public TextMeshProUGUI txtExp;
    public Image imgExp;
    
    public GameObject goEnergy;
    public TextMeshProUGUI txtEnergy;
    public TextMeshProUGUI txtEnergyTime;
    
    public GameObject goGold;
    public TextMeshProUGUI txtGold;
    
    public GameObject goDiamond;
    public TextMeshProUGUI txtDiamond;
    
    [Space]
    public GameObject goModelRoot;
    
    public GameObject btnSetting;
    public TextMeshProUGUI txtSettingName;
    public GameObject btnLeaderboard;
    public GameObject btnSpeed;
    public GameObject btnBattle2;
    
    public GameObject btnBattle;
    public TextMeshProUGUI txtBattleName_Language;
}

public partial class WndNewMainMono : BaseMono
{
    public GameObject btnEndless;
    public TextMeshProUGUI txtEndless;
    public TextMeshProUGUI txtEndlessLv;

    public GameObject btnEndlessMask;
    public TextMeshProUGUI txtEndlessLock;

    public GameObject BtnAbility;
    public GameObject BtnAbilityRedPoint;
    public GameObject btnSeasonPass;
    public GameObject goSeasonPassRedPoint;
    public GameObject btnEndlessDetail;
    [Space]
    public GameObject objParentFly;
}

public partial class WndNewMainMono : BaseMono
{
    [Space]
    public TextMeshProUGUI txtChapter;
    public TextMeshProUGUI txtTopLevel;
    public Image imgChapter;
    
    public GameObject goLevelSelect;


    //通行证奖励
    public GameObject goPassReward;
    public TextMeshProUGUI txtPassReward;
    public GameObject goPassRewardFx;

    /// <summary>
    /// Runs the base open first, then calls OnOpen on the BaseWndSingleton instance typed by
    /// WndNewMain and this class. This way the paired screen logic runs every time this view opens
    /// as an MDI window.
    /// </summary>
    public override void OpenAsMdiWnd()
    {
        base.OpenAsMdiWnd();
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnOpen();
    }
}

/*
 * A debug console, a singleton spawned from the "Canvas_Cheat" prefab in Resources and kept across
 * scene loads. Start publishes the instance and hides the console and both of its panels. Update
 * calls the funOpen callback when F is pressed. Its static fields hold settings shared with the
 * rest of the game, such as time scale, skill count and spacing, chapter and damage toggles.
 * BindSliderText links a slider to a label and an optional extra listener.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CheatConsole : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than in Load, so Load's early return only takes effect once a
    /// spawned copy has run its Start.
    /// </summary>
    public static CheatConsole Instance;

    [Header("自动战斗")]
    public Slider SliderChapter;
    public Text SliderChapterTxt;
    public GameObject AutoFightBtn;
    public Text AutoFightBtnTxt;
    public GameObject AutoFight2Btn;
    public Text AutoFight2BtnTxt;
    public GameObject goBtn;

    [Header("主界面")]
    public GameObject goPanelMain;
    public GameObject goBtnCloseMain;

    [Space(10)]
    public GameObject goBtnEnergy;
    public GameObject goBtnGold;
    public GameObject goBtnDiamond;
    public GameObject goBtnMat1;
    public GameObject goBtnMat2;
    public GameObject goBtnMat3;
    public GameObject goBtnMat4;
    public GameObject goBtnMat5;

    [Space(10)]
    public Slider sliderLv;
    public Text txtSliderValue;
    public GameObject goBtnSetLv;

    [Space(10)]
    public GameObject goBtnLevel;

    [Space(10)]
    public GameObject goEquipToggle;
    public InputField inputFieldNumber;
    public GameObject goBtnAddItems;
    public GameObject goBtnClearSelected;

    [Header("战斗内")]
    public GameObject goPanelFight;
    public GameObject goBtnCloseFight;

    [Space(10)]
    public Slider sliderTimeScale;
    public Text txtTimeScale;

    public Toggle toggleHitFix;
    public Toggle toggleGoldAnim;
    public Toggle toggleTopInfo;
    public Toggle toggleIgnoreDamage;
    public Toggle toggleHpBar;

    [Space(10)]
    public Slider sliderSkillNum;
    public Text txtSkillNum;
    public Slider sliderSkillSpan;
    public Text txtSkillSpan;
    public GameObject goSkillButton;

    [Space(10)]
    public GameObject goBtnClearSkill;

    public GameObject goSkillToggle;

    /// <summary>
    /// Static so the values outlive any one console object; these initialisers are the defaults
    /// used before anything changes them.
    /// </summary>
    public static bool HitFix = true;
    public static bool GoldAnim = true;
    public static bool IgnoreDamage = false;
    public static bool TopInfo = true;
    public static bool HpBar = true;

    public static float TimeScale = 1f;
    public static float SkillNum = 1f;
    public static float SkillSpan = 0.5f;

    public static int Chapter = 1;
    public static bool AutoFight = false;

    Action<object> funOpen;

    public static int LevelId = 0;

    /// <summary>
    /// Does nothing if a console already exists; otherwise instantiates the prefab at the local
    /// origin with unit scale.
    /// </summary>
    public static void Load()
    {
        if (Instance != null)
            return;

        GameObject obj = Instantiate<GameObject>(Resources.Load<GameObject>("Canvas_Cheat"));
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // Keeps the console alive when scenes change, so one instance serves the whole session.
        DontDestroyOnLoad(obj);
    }

    List<GameObject> _childs;
    List<MonoBehaviour> _items;

    void Start()
    {
        // Instance is set before the object is hidden, so Load will not spawn a second copy.
        Instance = this;
        gameObject.SetActive(false);
        goPanelFight.SetActive(false);
        goPanelMain.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            // With no callback assigned, pressing F only logs an error.
            if (funOpen != null)
                funOpen(null);
            else
                Debug.LogError("未启用Testing功能");
        }
    }

    /*
     * 绑定slider和text
     */
    void BindSliderText(Slider slider, Text txt, UnityEngine.Events.UnityAction<float> call = null, string format = "")
    {
        // Both references must be live; Unity's bool conversion also treats destroyed objects as
        // missing, and then no listener is added.
        if (slider && txt)
        {
            // The label listener is added before the optional callback, so the text updates first;
            // with format "0.00" a value of 0.5 shows as "0.50", and an empty format uses the
            // default ToString.
            slider.onValueChanged.AddListener((v) => {
                txt.text = v.ToString(format);
            });
            if (call != null)
                slider.onValueChanged.AddListener(call);
        }
    }
}

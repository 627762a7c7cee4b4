/*
 * Holds a waiting window's texts, fill Image, item prefab and list object, and its per-person
 * entries.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewWaitMono : BaseMono
{
    public GameObject Root;
    public TextMeshProUGUI txtWaitTime;
    public TextMeshProUGUI txtWait_Language;
    public TextMeshProUGUI ReadyTxt;
    public TextMeshProUGUI CheckNum;
    public Image FillImage;

    public WaitItem ItemPrefab;
    public GameObject objList;

    public List<BattlePersonInfo> _infoList;
    
    void Awake()
    {
        // Keeps the parent GameObject alive across scene loads, not just this one, so the whole
        // window survives; a null transform.parent throws here.
        DontDestroyOnLoad(transform.parent.gameObject);
    }
}

/// <summary>
/// Serializable so Unity can show and save a list of these inside WndNewWaitMono.
/// </summary>
[System.Serializable]
public class BattlePersonInfo
{
    public int index;
    public Image imgItemIcon;
    public GameObject objCover;
    public TextMeshProUGUI txtItemName;
}

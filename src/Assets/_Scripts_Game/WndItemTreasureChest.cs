/*
 * Drives one treasure-chest entry in a window, through the UI references held by its Mono. One of
 * two SetData overloads stores language ids, the cooldown and counts, refreshes the text and grays
 * the entry while it cools down. RefreshState is called again with the current cooldown and free
 * count to update the countdown, the free tip, the gray state and the animation. A click on the
 * entry fires OpenEvent or AdOpenEvent, depending on which button is active, and clicks are
 * ignored while grayed. Key data lets the cost show a key icon and "1" in place of the diamond
 * price.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class WndItemTreasureChest : BaseWndItem<WndItemTreasureChestMono>
{
    /// <summary>
    /// Holds the reward amount in the six-parameter SetData and the cost in the seven-parameter
    /// one; shown as the price when no key is held.
    /// </summary>
    public int Diamond { get; private set; }

    /// <summary>
    /// Set by SetKeyData; until then RefreshKeyState leaves the cost display alone.
    /// </summary>
    string iconKey;
    Func<bool> FuncCheckKey;

    /// <summary>
    /// Language ids fed to GetNewLanguage; langDesc above zero switches RefreshLocalText to the
    /// description layout.
    /// </summary>
    int langTitle;
    int langDesc;
    int langCountDown;
    int countDown;
    int langFree;

    int langAdOpen = 2010; //广告开启
    int langOpen = 2012; //开启
    public UnityEngine.Events.UnityAction OpenEvent;
    public UnityEngine.Events.UnityAction AdOpenEvent;

    public WndItemTreasureChest(WndItemTreasureChestMono _mono) : base(_mono)
    {
        // The click handler sits on the item's root object, so a tap anywhere on the entry counts.
        CommonFunction.SetButtonClick(mono.gameObject, ItemOnClick);
    }

    void ItemOnClick(GameObject go)
    {
        // A grayed (cooling) entry swallows clicks.
        if (isGray)
            return;

        // Each event fires only while its own button is visible; if both buttons are active, both
        // events fire in one click.
        if(OpenEvent != null && mono.goBtnOpen != null && mono.goBtnOpen.activeSelf)
        {
            OpenEvent();
        }

        if (AdOpenEvent != null && mono.goBtnAdOpen != null && mono.goBtnAdOpen.activeSelf)
        {
            AdOpenEvent();
        }
    }

    public void RefreshLocalText()
    {
        //标题
        CommonFunction.SetText(mono.txtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langTitle));
        //描述和倒计时
        if (langDesc > 0)
        {
            // langDesc is set only by the seven-parameter SetData and keeps its value afterwards;
            // here the countdown is formatted by ParseSecondsToString and stripped of spaces.
            CommonFunction.SetText(mono.txtDesc, CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langDesc)));
            CommonFunction.SetText(mono.txtCountDown, CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langCountDown, CommonFunction.ParseSecondsToString(countDown))));
        }
        else
        {
            // Without a description the raw seconds count goes straight into the countdown text.
            CommonFunction.SetText(mono.txtCountDown, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langCountDown, countDown));
        }

        //开启和广告开启.
        CommonFunction.SetText(mono.txtAdOpen, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langAdOpen));
        CommonFunction.SetText(mono.txtOpen, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langOpen));
    }

    public void SetData(int title, int get, int cooldownTip, int cooldownSec,
        int freeTip, int freeCount)
    {
        Diamond = get;
        CommonFunction.SetText(mono.txtGet, get.ToString());
        // The mask shows and the entry grays only for a positive cooldown; zero or negative leaves
        // it active.
        CommonFunction.SetObjActive(mono.goCountDownMask, cooldownSec > 0);
        SetGray(mono.goCountDownMask, cooldownSec > 0);
        CommonFunction.SetText(mono.txtResidual, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(freeTip, freeCount));
        
        langTitle = title;
        langCountDown = cooldownTip;
        countDown = cooldownSec;
        langFree = freeTip;
        RefreshLocalText();

        // The animation exists only if the entry starts out cooling; RefreshState later switches
        // it back on.
        if (cooldownSec > 0)
            anim = new AnimComponent(baseWnd);
    }

    public void SetData(int title, int desc, int cost
        , int cooldownTip,int cooldownSec
        , int freeTip, int freeCount
        )
    {
        Diamond = cost;

        langDesc = desc;
        CommonFunction.SetObjActive(mono.goCountDownMask, cooldownSec > 0);
        SetGray(mono.goCountDownMask, cooldownSec > 0);
        CommonFunction.SetText(mono.txtResidual, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(freeTip, freeCount));

        CommonFunction.SetObjActive(mono.goTipFree, freeCount > 0);
        CommonFunction.SetText(mono.txtTipFree, freeCount.ToString());

        // A cost of zero leaves txtCost unchanged.
        if (cost > 0)
        {
            CommonFunction.SetText(mono.txtCost, cost.ToString());
        }

        if (cooldownSec > 0)
            anim = new AnimComponent(baseWnd);

        langTitle = title;
        langCountDown = cooldownTip;
        countDown = cooldownSec;
        langFree = freeTip;
        RefreshLocalText();

        // Runs last so that a held key can replace the cost icon and text just set.
        RefreshKeyState();
    }

    /// <summary>
    /// Has no visible effect until SetData or RefreshKeyState runs afterwards.
    /// </summary>
    public void SetKeyData(string keyName, Func<bool> func)
    {
        iconKey = keyName;
        FuncCheckKey = func;
    }

    public void RefreshState(int cooldownSec, int freeCount)
    {
        CommonFunction.SetObjActive(mono.goCountDownMask, cooldownSec > 0);
        // Once the cooldown reaches zero the countdown text is cleared instead of showing a zero
        // time.
        CommonFunction.SetText(mono.txtCountDown, cooldownSec > 0 ? CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langCountDown, CommonFunction.ParseSecondsToString(cooldownSec))) : string.Empty);
        CommonFunction.SetText(mono.txtResidual, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langFree, freeCount));

        if(mono.goTipFree != null)
        {
            CommonFunction.SetObjActive(mono.goTipFree, freeCount > 0);
            CommonFunction.SetText(mono.txtTipFree, freeCount.ToString());
        }

        if (anim != null)
        {
            // isGray is read before SetGray below updates it: while still gray, a cooldown of 0
            // turns the animation on, a positive one turns it off; once ungrayed, later calls skip
            // this.
            if (isGray)
            {
                anim.SetActive(cooldownSec == 0);
            }
        }
        SetGray(mono.goCountDownMask, cooldownSec > 0);
    }

    public void RefreshKeyState()
    {
        if (FuncCheckKey != null)
        {
            RefreshKeyState(FuncCheckKey());
        }
    }

    /// <summary>
    /// With a key the icon becomes iconKey and the cost shows "1"; otherwise the diamond icon and
    /// Diamond.
    /// </summary>
    private void RefreshKeyState(bool haveKey)
    {
        if (haveKey)
        {
            CommonFunction.SetIcon(mono.imgCost, iconKey);
            CommonFunction.SetText(mono.txtCost, "1");
        }
        else
        {
            CommonFunction.SetIcon(mono.imgCost, "Icon_Diamond");
            CommonFunction.SetText(mono.txtCost, Diamond.ToString());
        }
    }

    public void RefreshGuarantState(int lang, params object[] _arg)
    {
        // Extra arguments are passed through to the language lookup as format values.
        CommonFunction.SetText(mono.txtGuarant, CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(lang, _arg)));
    }

    public AnimComponent anim;

    bool isGray = false;
    List<Transform> lstIgnore;
    List<Image> lstImage;
    List<Text> lstText;
    List<Shadow> lstShadow;
    /// <summary>
    /// When the entry has both buttons it returns early, so it is never grayed and isGray stays
    /// false.
    /// </summary>
    void SetGray(GameObject ignore, bool enable)
    {
        if (mono.goCountDownMask == null)
            return;

        if (mono.goBtnAdOpen != null && mono.goBtnOpen != null)
            return;

        // The caches are built on the first call only, skipping the ignore object and all its
        // children; later calls reuse them.
        if (lstIgnore == null)
        {
            lstIgnore = new List<Transform>(ignore.GetComponentsInChildren<Transform>());
        }
        if (lstImage == null)
        {
            lstImage = new List<Image>();
            foreach (Image img in mono.GetComponentsInChildren<Image>())
            {
                if (!lstIgnore.Contains(img.transform))
                {
                    lstImage.Add(img);
                }
            }
        }
        if (lstText == null)
        {
            lstText = new List<Text>();
            lstShadow = new List<Shadow>();
            foreach (Text txt in mono.GetComponentsInChildren<Text>())
            {
                if (!lstIgnore.Contains(txt.transform))
                {
                    lstText.Add(txt);
                    // Shadows are listed alongside their texts and may be null, hence the check
                    // below.
                    lstShadow.Add(txt.GetComponent<Shadow>());
                }
            }
        }

        // Materials are changed only when the state flips; a null material restores Unity's
        // default.
        if (isGray != enable)
        {
            isGray = enable;
            foreach (Image img in lstImage)
            {
                img.material = isGray ? CommonFunction.matGray : null;
            }
            foreach (Text txt in lstText)
            {
                txt.material = isGray ? CommonFunction.matGray : null;
            }
            foreach (Shadow s in lstShadow)
            {
                if (s != null)
                    s.enabled = !isGray;
            }
        }
    }
}

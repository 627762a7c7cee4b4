/*
 * Drives one tab button of a scroll panel. Init binds it to a ScrollPanelItem, subscribes to
 * language, unlock and red-dot events, and covers a locked item's window with a dark overlay.
 * Selection doubles the button's width and lifts its icon by MoveLocalY plus the stored height.
 * SetDefault and SetWidth apply this instantly, while Selected tweens it over SmoothTime. The
 * title text shows only while the button is selected.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScrollButton : MonoBehaviour
{
    public const float SmoothTime = 0.2f;
    public const float MoveLocalY = 70f;
    public TextMeshProUGUI txtTitle = null;
    public Image imgIcon = null;
    public GameObject goRedDot = null;
    public Image imgRedDot = null;
    public TextMeshProUGUI txtRedDot = null;
    private RectTransform m_rectTran = null;
    private int m_Id = 0;
    private Action<int> m_cb;
    private int m_param;
    private string m_strRedDot;
    private GameObject m_lockMask = null;
    private float width, height;
    public bool IsLock { get; private set; }
    public ScrollPanelItem Data { get; private set; }
    public void Init(ScrollPanelItem data)
    {
        Data = data;
        m_rectTran = transform as RectTransform;
        CommonFunction.SetButtonClick(gameObject, (obj) =>
        {
            OnClick();
        });
        m_Id = data.TitleId;
        IsLock = data.IsLock;
        // Locked items show the panel's shared lock sprite instead of their own icon.
        imgIcon.sprite = IsLock ? ScrollPanel.instance.imgLock : data.IconSelected;
        SetText();
        // Red-dot updates are subscribed only for unlocked items that have a ParamKey. The event
        // name is the key upper-cased after a fixed prefix.
        if (!string.IsNullOrEmpty(data.ParamKey) && !IsLock)
        {
            m_strRedDot = MessengerEvent.RefreshRedDot(data.ParamKey);
            Messenger<string>.AddListener(m_strRedDot, RefreshRedDot);
        }
        // An empty string hides the badge, so every button starts without one.
        RefreshRedDot(string.Empty);

        Messenger.AddListener(MessengerEvent.RefreshLocalText, SetText);
        Messenger<string>.AddListener(MessengerEvent.UnlockScrollButton, RefreshUnlock);
        if (imgRedDot)
        {
            imgRedDot.color = data.colorRedDot;
        }

        if (IsLock && data.WndMono != null)
        {
            m_lockMask = new GameObject("Lock");
            m_lockMask.transform.SetParent(data.WndMono.transform, false);
            var img = m_lockMask.AddComponent<Image>();
            img.color = new Color(0, 0, 0, 0.35f);
            img.rectTransform.anchorMin = Vector2.zero;
            img.rectTransform.anchorMax = Vector2.one;
            var panel = ScrollPanel.instance.gridPanel;
            // The anchors stretch the overlay over the whole window; this call then sets its width
            // to one grid step, cell width plus spacing.
            img.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, panel.spacing.x + panel.cellSize.x);
        }
    }

    /// <summary>
    /// The stored value is passed back to cb on each click of an unlocked button.
    /// </summary>
    public void SetClickEvent(Action<int> cb, int value)
    {
        m_cb = cb;
        m_param = value;
    }
    public void SetDefault(float w, bool select = false)
    {
        width = w;
        selected = select;
        if (!IsLock) { imgIcon.sprite = Data.IconSelected; }
        // Example: w = 100 gives a width of 200 when selected and 100 otherwise.
        m_rectTran.sizeDelta = new Vector2(select ? w * 2 : w, m_rectTran.sizeDelta.y);
        imgIcon.transform.localPosition = select ? Vector3.up * (MoveLocalY + height) : Vector3.zero;
    }

    public void SetWidth(float w, float h)
    {
        width = w;
        height = h;
        m_rectTran.sizeDelta = new Vector2(selected ? w * 2 : w, m_rectTran.sizeDelta.y);
        imgIcon.transform.localPosition = selected ? Vector3.up * (MoveLocalY + height) : Vector3.zero;
    }

    public bool selected { get; private set; }
    public void Selected(bool value)
    {
        // Repeating the current state does nothing, so no tweens are restarted.
        if (selected == value) { return; }
        selected = value;
        SetText();
        imgIcon.sprite = Data.IconSelected;
        imgIcon.transform.DOLocalMove(selected ? Vector3.up * (MoveLocalY + height) : Vector3.zero, SmoothTime);
        // The target width is computed now, from the width stored by SetDefault or SetWidth.
        DOTween.To(
            () => m_rectTran.sizeDelta,
            (v) => m_rectTran.sizeDelta = v,
            new Vector2(selected ? width * 2 : width, m_rectTran.sizeDelta.y),
            SmoothTime
        );
    }

    public void SetText()
    {
        CommonFunction.SetText(txtTitle, selected ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(m_Id) : string.Empty);
    }

    void OnClick()
    {
        if (IsLock)
        {
            // A locked button shakes its icon and shows the item's lock tip instead of calling the
            // click callback.
            imgIcon.transform.DOShakePosition(0.5f, new Vector3(5, 5, 0), 10, 90);
            WndNewHint.Instance.Show(Data.LockTip);
            return;
        }
        if (m_cb != null) { m_cb(m_param); }
    }

    void RefreshRedDot(string str)
    {
        // A non-empty string becomes the badge text and starts its bobbing. An empty string hides
        // the badge and pauses the bob.
        if (!string.IsNullOrEmpty(str))
        {
            imgRedDot.gameObject.SetActive(true);
            txtRedDot.text = str;
            PlayRedDotAni(true);
        }
        else
        {
            imgRedDot.gameObject.SetActive(false);
            DG.Tweening.ShortcutExtensions.DOKill(imgRedDot.transform, false);
            PlayRedDotAni(false);
        }
    }
    DG.Tweening.Tweener tweener = null;
    RectTransform target = null;
    void PlayRedDotAni(bool value)
    {

        if (value)
        {
            // The looping tween is created once, moving the badge towards (0, 10) over 1 s and
            // back. After that it is only paused and resumed.
            if (tweener == null)
            {
                target = imgRedDot.transform as RectTransform;
                tweener = DG.Tweening.DOTween.To(() => target.anchoredPosition, (x) => { target.anchoredPosition = x; }, new Vector2(0, 10),
                 1f).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
            }
            else if (!tweener.IsPlaying())
            {
                tweener.Play();
            }
        }
        else
        {
            if (tweener != null)
            {
                tweener.Pause();
            }
        }
    }

    void OnDestroy()
    {
        // Data is null only if Init never ran, in which case nothing was subscribed.
        if (Data == null) { return; }
        if (!string.IsNullOrEmpty(m_strRedDot))
        {
            Messenger<string>.RemoveListener(m_strRedDot, RefreshRedDot);
        }
        Messenger.RemoveListener(MessengerEvent.RefreshLocalText, SetText);
        Messenger<string>.RemoveListener(MessengerEvent.UnlockScrollButton, RefreshUnlock);
    }

    void RefreshUnlock(string key)
    {
        // Keys are compared case-insensitively. IsLock is re-read from Data, which may now report
        // the item as unlocked. On unlock, the red-dot subscription is added and the overlay is
        // destroyed.
        if (Data != null && Data.ParamKey != null && Data.ParamKey.ToLower() == key.ToLower())
        {
            IsLock = Data.IsLock;
            imgIcon.sprite = IsLock ? ScrollPanel.instance.imgLock : Data.IconSelected;
            if (!string.IsNullOrEmpty(Data.ParamKey) && !IsLock)
            {
                m_strRedDot = MessengerEvent.RefreshRedDot(Data.ParamKey);
                Messenger<string>.AddListener(m_strRedDot, RefreshRedDot);
            }
            if (!IsLock && m_lockMask)
            {
                Destroy(m_lockMask);
            }
        }
    }

}

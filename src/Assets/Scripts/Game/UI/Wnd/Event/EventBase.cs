/*
 * Base for event panels: Init fills the shared title, description and icon from event data, keeps
 * the owning window and shows the panel, while Close hides it. Refresh and AutoSelect are empty
 * hooks for subclasses.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventBase : MonoBehaviour
{
    public GameObject objEvent;
    public TextMeshProUGUI TitleTxt;
    public Image EventImg;
    public TextMeshProUGUI DescTxt;

    protected WndEvent _wndEvent;

    public virtual void Init(WndEvent wndEvent, GameEventData dt)
    {
        TitleTxt.text = dt.GetTitle();
        DescTxt.text = dt.GetDesc();
        CommonFunction.SetIcon(EventImg, dt.IconName);
        // Kept so subclasses such as Event2 can close the whole window.
        _wndEvent = wndEvent;
        objEvent.SetActive(true);
        this.gameObject.SetActive(true);
    }

    public virtual void Refresh()
    {
        
    }

    public virtual void Close()
    {
        objEvent.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public virtual void AutoSelect()
    {
        
    }
}

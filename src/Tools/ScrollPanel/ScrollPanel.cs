/*
 * Init must run first: it sets the static instance that ScrollRepeater forwards drags to, clones
 * one button per item and hides the template. SetActive then sizes the buttons and calls
 * OpenAsMdiWnd on each page window that is set. Select highlights one button, tells each window
 * whether it is selected and scrolls to that page. Pages sit at index/(Count-1), so with 5 items
 * page 2 is at 0.5.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//主界面底部分页栏：点按钮或横向拖动切换横排的分页窗口
public class ScrollPanel : MonoBehaviour
{
    public static ScrollPanel instance;

    public Sprite imgLock;
    public ScrollRect scrollRect;
    public GridLayoutGroup gridPanel;
    public ScrollButton btnItem;
    public int defaultIndex;
    public List<ScrollPanelItem> items = new List<ScrollPanelItem>();

    private List<ScrollButton> _buttons = new List<ScrollButton>();
    private int _index;

    public void Init()
    {
        instance = this;
        for (int i = 0; i < items.Count; i++)
        {
            ScrollButton button = Instantiate(btnItem, btnItem.transform.parent);
            button.gameObject.SetActive(true);
            button.Init(items[i]);
            button.SetClickEvent(Select, i);
            _buttons.Add(button);
        }
        btnItem.gameObject.SetActive(false);
    }

    //界面都初始化后打开各分页，选中默认分页
    public void SetActive()
    {
        gameObject.SetActive(true);
        // A 500-wide parent with 4 items gives each button a width of 100.
        float width = ((RectTransform)btnItem.transform.parent).rect.width / (items.Count + 1);
        for (int i = 0; i < items.Count; i++)
        {
            _buttons[i].SetDefault(width, i == defaultIndex);
            if (items[i].WndMono != null)
            {
                items[i].WndMono.OpenAsMdiWnd();
            }
        }
        Select(defaultIndex);
    }

    public void Select(int index)
    {
        _index = index;
        for (int i = 0; i < items.Count; i++)
        {
            _buttons[i].Selected(i == index);
            if (items[i].WndMono != null)
            {
                items[i].WndMono.OnMdiSelected(i == index);
            }
        }
        // With a single item the divisor would be zero, so the position is 0 instead.
        SetPosition(items.Count > 1 ? (float)index / (items.Count - 1) : 0f);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Pixel span of all the page steps. A 216-pixel drag over a 2160 span moves the position
        // by 0.1, and dragging left moves toward later pages.
        float pageWidth = (gridPanel.cellSize.x + gridPanel.spacing.x) * Mathf.Max(1, items.Count - 1);
        SetPosition(Mathf.Clamp01(scrollRect.normalizedPosition.x - eventData.delta.x / pageWidth));
    }

    //松手后停到最近的分页，锁住的分页退回原来的
    public void OnEndDrag()
    {
        // A position of 0.6 with 4 items rounds 1.8 to page 2; items must not be empty here.
        int index = Mathf.RoundToInt(scrollRect.normalizedPosition.x * (items.Count - 1));
        Select(items[index].IsLock ? _index : index);
    }

    private void SetPosition(float x)
    {
        scrollRect.normalizedPosition = new Vector2(x, scrollRect.normalizedPosition.y);
    }
}

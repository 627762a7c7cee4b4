/*
 * ForceRefresh shows numItems items in a row. It reuses pooled clones of the template and creates
 * new ones only when the pool runs short. Pooled items beyond numItems are hidden, not destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//横向列表：按数量从模板排开子项，每个子项交给 onItemRender 填数据
public class ScrollView : MonoBehaviour
{
    public RectTransform content;
    public RectTransform itemTemplate;
    public Vector2 itemSize = new Vector2(100f, 100f);
    public Vector2 space;
    public UnityEvent<int, Transform> onItemRender = new UnityEvent<int, Transform>();
    public uint numItems;

    private List<RectTransform> _items = new List<RectTransform>();

    public void ForceRefresh()
    {
        itemTemplate.gameObject.SetActive(false);
        for (int i = 0; i < numItems; i++)
        {
            if (i == _items.Count)
            {
                _items.Add(Instantiate(itemTemplate, content));
            }
            // Needed because the clones copy the template's hidden state.
            _items[i].gameObject.SetActive(true);
            // With itemSize.x 100 and space.x 10, item 3 sits at x 330; y always stays 0.
            _items[i].anchoredPosition = new Vector2(i * (itemSize.x + space.x), 0f);
            onItemRender.Invoke(i, _items[i]);
        }
        for (int i = (int)numItems; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }
    }
}

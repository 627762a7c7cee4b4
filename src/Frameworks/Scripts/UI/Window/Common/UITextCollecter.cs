/*
 * GetAllText caches every TextMeshProUGUI below this object, inactive ones included, into texts;
 * Fill sets the array directly.
 */
using TMPro;
using UnityEngine;

public class UITextCollecter : MonoBehaviour
{
    [HideInInspector]
    public TextMeshProUGUI[] texts;

    public void Fill(TextMeshProUGUI[] data)
    {
        texts = data;
    }

    public void GetAllText()
    {
        TextMeshProUGUI[] datas = GetComponentsInChildren<TextMeshProUGUI>(true);
        Fill(datas);
    }
}

/*
 * Shrinks a UI Text's font one point at a time until its preferred height fits the height the text
 * had at Awake. Each Refresh starts again from the original font size. The component also runs in
 * edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextFieldAdapte : MonoBehaviour
{
    private Text _txt;
    private int _preTxtSize;
    private int _height;
    // Use this for initialization
    void Awake()
    {
        _txt = GetComponent<Text>();
        if (_txt != null)
        {
            _preTxtSize = _txt.fontSize;
            _txt.resizeTextForBestFit = false;
            // The height is captured once, so later rect changes are not picked up.
            _height = Mathf.FloorToInt(_txt.GetPixelAdjustedRect().height);
        }
    }

    public void Refresh()
    {
        if (_txt == null)
            return;
        _txt.fontSize = _preTxtSize;
        // Each step shrinks the font by 1 until the text fits. The loop gives up at size 5 even if
        // the text still overflows.
        while (_txt.preferredHeight > _height)
        {
            _txt.fontSize -= 1;
            if (_txt.fontSize <= 5)
                break;
        }
    }
}

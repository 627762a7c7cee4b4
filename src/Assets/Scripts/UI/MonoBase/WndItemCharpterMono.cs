/*
 * Inspector references for one chapter card that WndSelectLevel fills: title, icon, progress text,
 * enter button, lock mask with its text, and drop button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndItemCharpterMono : MonoBehaviour
{
    public TextMeshProUGUI txtChapter;
    public Image imgChapter;
    public TextMeshProUGUI txtState;
    public Button btnEnter;
    public TextMeshProUGUI txtEnter;
    [Space(10)]
    public GameObject goMask;
    public TextMeshProUGUI txtLock;


    [Space(10)]
    public Button btnDrop;
}

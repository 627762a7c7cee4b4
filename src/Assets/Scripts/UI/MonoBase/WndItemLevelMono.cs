/*
 * Inspector references for one level entry's texts and boss and line images, plus a settable
 * integer Id.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndItemLevelMono : MonoBehaviour
{
    public GameObject go;
    public TextMeshProUGUI txtChapter;
    public TextMeshProUGUI txtLevel;
    public Image imgBoss;
    public Image imgLine;


    public int Id { get; set; }
}

/*
 * Inspector references for the energy window: title and close button, the diamond offer's button
 * and labels, and the video offer's block, button, labels and remaining-count badge.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class WndAddEnergyMono : BaseMono
{
    public TextMeshProUGUI txtTitle;
    public GameObject goClose;

    [Space]
    public GameObject btnDiamond;
    public TextMeshProUGUI txtDiamondGet;
    public TextMeshProUGUI txtDiamondCast;

    [Space]
    public GameObject goVideo;
    public GameObject btnVideo;
    public TextMeshProUGUI txtVideoGet;
    public TextMeshProUGUI txtVideoTimes;
    
    public GameObject goVideoCount;
    public TextMeshProUGUI txtVideoCount;


    
    
}

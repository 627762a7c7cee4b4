/*
 * Holds a speed-up window's title, description, content and time texts, a fill Image, and diamond,
 * video and close buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewSpeedUpMono : BaseMono
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI textDescription;
    public TextMeshProUGUI textContent;
    public Image sliderImage;
    public TextMeshProUGUI textTime;
    public GameObject castButton;
    public TextMeshProUGUI txtDiamond;
    public GameObject videoButton;
    public TextMeshProUGUI txtAds_Language;
    public GameObject closeButton;

}

/*
 * Holds the HUD widgets for WndGameConsole and works out transGold, the point that gold and
 * diamond drops fly to.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework;

public class WndGameConsoleMono : BaseMono
{
    public Button btnSuspend;

    public Image LevelIcon;
    public TMPro.TextMeshProUGUI txtStage;
    public Slider slider;
    public TMPro.TextMeshProUGUI txtGold;
    public TMPro.TextMeshProUGUI Level;

    [Space] public GameObject goWarning;
    public TMPro.TextMeshProUGUI txtWarning;
    [Space] public DropRoot dropRoot;

    public Transform transGold { get; private set; }

    void Awake()
    {
        // Without txtGold, drops aim at this transform; otherwise they aim at the first child of
        // the gold label's parent.
        if (txtGold == null)
        {
            transGold = transform;
        }
        else
        {
            transGold = txtGold.transform.parent.GetChild(0);
        }
    }
}

/*
 * View references for WndFightPause. Rows cloned from SkillItemPrefab go under Grid, and
 * ConfirmPanel is opened by the home button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndFightPauseMono : BaseMono
{
    public TextMeshProUGUI txtPause;
    public TextMeshProUGUI txtContinue;
    public Button btnContinue;

    public TextMeshProUGUI txtHome;
    public Button btnHome;

    public TextMeshProUGUI txtTitle;
    public Transform Grid;

    public WndLearnPassiveItem SkillItemPrefab;

    public WndConfirm ConfirmPanel;
}

/*
 * Holds the inspector references for the talent window and forwards MDI tab opening and selection
 * events to the WndTalent singleton.
 */
using TMPro;
using UnityEngine;

public class WndTalentMono : BaseMono
{
	public TextMeshProUGUI txtTitle;

	public TextMeshProUGUI txtDesc;

	public Transform gridTalent;

	public TextMeshProUGUI txtStatus;

	[Space]
	public GameObject btnUpgrade;

	public TextMeshProUGUI txtUpgrade;

	public TextMeshProUGUI txtCost;

	public GameObject btnAdUpgrade;

	public TextMeshProUGUI txtAdUpgrade;

	public TextMeshProUGUI txtLockStatus;

	[Space]
	public GameObject goDock;

	public GameObject goDetail;

	public Transform transformPoint;

	public TextMeshProUGUI txtDetail;

	public override void OpenAsMdiWnd()
	{
		BaseWndSingleton<WndTalent, WndTalentMono>.Instance.OnOpen();
	}

	/// <summary>
	/// WndTalent hides the detail panel on both selection and deselection, whatever the value is.
	/// </summary>
	public override void OnMdiSelected(bool value)
	{
		base.OnMdiSelected(value);
		BaseWndSingleton<WndTalent, WndTalentMono>.Instance.OnMdiSelected(value);
	}
}

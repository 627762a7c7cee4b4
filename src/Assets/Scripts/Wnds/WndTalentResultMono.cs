/*
 * Inspector references for the talent result popup's item view and buttons.
 */
using TMPro;
using UnityEngine;

public class WndTalentResultMono : BaseMono
{
	public WndItemTalent itemTalent;

	public GameObject btnClose;

	public TextMeshProUGUI txtClose;

	public GameObject btnRetry;

	public TextMeshProUGUI txtRetry;
}

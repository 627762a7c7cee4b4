/*
 * Holds the scene references for the combine result window; itemUsed1 to itemUsed3 show the
 * consumed item, and itemOld, itemNew and goAttr form the stat comparison.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndCombineResultMono : BaseMono
{
	public WndItemRewardMono itemUsed1;
    public WndItemRewardMono itemUsed2;
    public WndItemRewardMono itemUsed3;

	public TextMeshProUGUI txtResult;
	public WndItemRewardMono itemResult;

	public WndItemRewardMono itemOld;
	public WndItemRewardMono itemNew;
	public GameObject goAttr;
	public TextMeshProUGUI txtAttr;
	public TextMeshProUGUI txtValueOld;
	public TextMeshProUGUI txtValueNew;
	public TextMeshProUGUI txtDetail;

	public GameObject goMask;
	public TextMeshProUGUI txtClose;
}

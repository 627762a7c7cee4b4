/*
 * Holds the scene references for the chest reward window; the single-draw and ten-draw areas are
 * alternate groups that the window switches between.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndChestRewardMono : BaseMono
{
	public Transform transFx;
	public TextMeshProUGUI TxtTitle;

	[Space]
	public GameObject goReward;
	//单抽
	public GameObject goRewardItem;
	public WndItemRewardMono wndItem;
	//十连抽
	public GameObject goRewardItems;
	/// <summary>
	/// Ten-draw slots, filled by draw index, so at least ten are needed.
	/// </summary>
	public WndItemRewardMono[] wndItems;

	[Space]
	public GameObject goButton;
	public Button btnOpen;
	public TextMeshProUGUI txtOpen;
	public GameObject goCost;
	public TextMeshProUGUI txtCost;
	public GameObject goOriginal;
	public TextMeshProUGUI txtOriginal;
	/// <summary>
	/// Its active state marks key mode for the reopen button.
	/// </summary>
	public GameObject goKey;
	public Image imageKey;

	public Button btnReturn;
	public TextMeshProUGUI txtReturn;
}

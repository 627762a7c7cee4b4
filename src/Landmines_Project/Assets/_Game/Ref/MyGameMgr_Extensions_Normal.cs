/*
 * Holds normal-mode HUD references and runs a collapsible ranking panel whose state sets how many
 * rank rows RoomDataManager shows. Start applies the inspector's starting state and hooks the
 * switch button to PanelSwitch, which then flips between the two states on each click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyGameMgr_Extensions_Normal : MonoBehaviour
{
	public static MyGameMgr_Extensions_Normal instance;
	public List<Transform> rebornPosTransList;
	public List<WndPlayerRankMono> rankItemList;
	public List<WndTeamRank> TeamRankList;
	public WndPlayerRankMono rankItemSelf;
	public bool rankPanelIsOpen;
	public GameObject rankPanelSwitchBtn;
	public GameObject rankPanelSwitchObj_UP;
	public GameObject rankPanelSwitchObj_DOWN;
	public Joystick Joystick;
	public WndReborn WndReborn;
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		// The default of 10 rows stays in effect only when no switch button is assigned; otherwise
		// one of the branches below overrides it.
		RoomDataManager.instance.RankShowCount = 10;
		if (rankPanelSwitchBtn != null)
		{
			CommonFunction.SetButtonClick(rankPanelSwitchBtn, PanelSwitch);

			if (rankPanelIsOpen)
			{
				CommonFunction.SetObjActive(rankPanelSwitchObj_UP,true);
				CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN,false);
				RoomDataManager.instance.RankShowCount = 12;
				rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 565);
			}else
			{
				CommonFunction.SetObjActive(rankPanelSwitchObj_UP,false);
				CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN,true);
				RoomDataManager.instance.RankShowCount = 5;
				rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 300);
			}
		}
	}
	/// <summary>
	/// Open means 12 rows on a 360 by 565 panel, closed means 5 rows on a 360 by 300 panel; each
	/// click applies the opposite of the current state and records it in rankPanelIsOpen.
	/// </summary>
	void PanelSwitch(GameObject go)
	{
		if(rankPanelIsOpen)
		{
			CommonFunction.SetObjActive(rankPanelSwitchObj_UP,false);
			CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN,true);
			RoomDataManager.instance.RankShowCount = 5;
			rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 300);
			rankPanelIsOpen = false;
		}else
		{
			CommonFunction.SetObjActive(rankPanelSwitchObj_UP,true);
			CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN,false);
			RoomDataManager.instance.RankShowCount = 12;
			rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 565);
			rankPanelIsOpen = true;
		}
	}
}

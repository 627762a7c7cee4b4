/*
 * Runs the talent window, which lists talent items from the reference table, shows the details of
 * a clicked item and handles upgrades. A paid upgrade spends gold, or opens a currency exchange
 * first and then retries. The free path shows a reward video first. Both paths end in
 * UpgradeTalent, which raises a full-screen input blocker, saves the upgrade at once, and animates
 * a highlight hopping over the items before it lands on the learned talent. It then opens
 * WndTalentResult, whose callback refreshes that item and lowers the blocker. The talent level is
 * capped at the player level rounded up to a multiple of five.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndTalent : BaseWndSingleton<WndTalent, WndTalentMono>
{
	/// <summary>
	/// Base gold price. The cost of the next level is LearnCost × (Level + 1).
	/// </summary>
	private readonly int LearnCost = 500;

	public List<WndItemTalent> wndItems;

	public GameObject blockCanvas;

	private List<int> values;

	public override void OnInit(WndTalentMono _T2)
	{
		base.OnInit(_T2);
		// Starts with the items already placed under the grid. GetWndItem clones the first one
		// when more are needed.
		wndItems = new List<WndItemTalent>(mono.gridTalent.GetComponentsInChildren<WndItemTalent>());
		CommonFunction.SetButtonClick(mono.btnUpgrade, delegate
		{
			UpgradeOnClick(free: false);
		});
		CommonFunction.SetButtonClick(mono.btnAdUpgrade, delegate
		{
			UpgradeOnClick(free: true);
		});
		CommonFunction.SetButtonClick(mono.goDock, delegate
		{
			ItemOnClick(null);
		});
		// The blocker is built only once. It is an overlay canvas at sorting order 380 with a
		// raycaster, so it catches clicks while the upgrade animation runs.
		if (blockCanvas == null)
		{
			blockCanvas = new GameObject("blockCanvas");
			blockCanvas.transform.SetParent(MgrNewMain.instance.transform);
			blockCanvas.transform.localPosition = Vector3.zero;
			blockCanvas.transform.localScale = Vector3.one;
			blockCanvas.AddComponent<NoDrawingRayCast>();
			Canvas canvas = blockCanvas.AddComponent<Canvas>();
			blockCanvas.AddComponent<GraphicRaycaster>();
			canvas.overrideSorting = true;
			canvas.sortingOrder = 380;
			RectTransform rectTransform = blockCanvas.transform as RectTransform;
			rectTransform.anchorMin = Vector2.zero;
			rectTransform.anchorMax = Vector2.one;
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 1080f);
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 1920f);
			blockCanvas.SetActive(value: false);
		}
	}

	protected override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener("RefreshLocalText", RefreshLocalText);
		Messenger.AddListener("RefreshCurrency", RefreshCostText);
	}

	protected override void RemoveListener()
	{
		base.RemoveListener();
		Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
		Messenger.RemoveListener("RefreshCurrency", RefreshCostText);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		RefreshLocalText();
	}

	public void OnMdiSelected(bool value)
	{
		ItemOnClick(null);
	}

	private void RefreshLocalText()
	{
		List<TalentEffectData> refList = BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.refList;
		for (int i = 0; i < refList.Count; i++)
		{
			GetWndItem(i).SetData(refList[i], ItemOnClick);
			GetWndItem(i).Selected = false;
		}
		CommonFunction.SetText(mono.txtTitle, 2180);
		CommonFunction.SetText(mono.txtDesc, 2181);
		RefreshStatus();
		CommonFunction.SetText(mono.txtUpgrade, 2183);
		CommonFunction.SetText(mono.txtAdUpgrade, 2184);
	}

	private void ItemOnClick(object obj)
	{
		if (obj == null)
		{
			CommonFunction.SetObjActive(mono.goDetail, state: false);
			return;
		}
		// Talent ids are 1-based, so the item for id n sits at index n − 1.
		int num = (int)obj;
		Vector3 localPosition = GetWndItem(num - 1).transform.localPosition;
		mono.goDetail.transform.localPosition = localPosition;
		CommonFunction.SetObjActive(mono.goDetail, state: true);
		TalentData.Info info = BasePrefData<TalentData>.Instance.GetInfo(num);
		// A talent that is unlearned, or at level 0, shows the generic text 1006 instead of a
		// level description.
		if (info == null || info.Level == 0)
		{
			CommonFunction.SetText(mono.txtDetail, 1006);
			return;
		}
		TalentEffectData talentEffectData = BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.Get(num);
		CommonFunction.SetText(mono.txtDetail, talentEffectData.GetDescriptionByLevel(info.Level));
	}

	private WndItemTalent GetWndItem(int index)
	{
		// Indexes past the end are filled by cloning wndItems[0], so the grid must contain at
		// least one item.
		if (index < wndItems.Count)
		{
			return wndItems[index];
		}
		WndItemTalent wndItemTalent = Object.Instantiate(wndItems[0]);
		wndItemTalent.transform.SetParent(mono.gridTalent);
		wndItems.Add(wndItemTalent);
		return wndItemTalent;
	}

	private void RefreshStatus()
	{
		// The level cap is the player level rounded up to a multiple of 5. For example,
		// PlayerLevel 12 gives ceil(2.4) × 5 = 15, and PlayerLevel 15 gives 15.
		int num = Mathf.CeilToInt((float)GameDataManager.PlayerLevel / 5f) * 5;
		bool flag = BasePrefData<TalentData>.Instance.Level < num;
		CommonFunction.SetText(mono.txtStatus, 2182, BasePrefData<TalentData>.Instance.Level);
		CommonFunction.SetObjActive(mono.btnUpgrade, flag);
		// The ad button appears only when the next level is a multiple of 5. For example, at Level
		// 4, (4 + 1) % 5 == 0.
		CommonFunction.SetObjActive(mono.btnAdUpgrade, flag && (BasePrefData<TalentData>.Instance.Level + 1) % 5 == 0);
		if (flag)
		{
			CommonFunction.SetText(mono.txtLockStatus, string.Empty);
			RefreshCostText();
		}
		else
		{
			CommonFunction.SetText(mono.txtLockStatus, 2185, num);
			// At the cap, the talent red dot is cleared.
			Messenger<string>.Broadcast("RefreshRedDot_TALENT", string.Empty);
		}
	}

	private void RefreshCostText()
	{
		// Example: at Level 2 the cost is 500 × 3 = 1500 gold. The price turns red when it cannot
		// be afforded.
		int num = LearnCost * (BasePrefData<TalentData>.Instance.Level + 1);
		mono.txtCost.text = num.ToString();
		bool color = CommonFunction.CanBuyByGD(num);
		mono.txtCost.color = ((!color) ? CommonFunction.colorRed : Color.white);
		// The red-dot arrow is only sent while upgrading is possible, meaning the upgrade button
		// is active.
		if (mono.btnUpgrade.activeSelf)
		{
			Messenger<string>.Broadcast("RefreshRedDot_TALENT", color ? "↑" : string.Empty);
		}
	}

	public void UpgradeTalent()
	{
		blockCanvas.SetActive(value: true);
		mono.StartCoroutine(IE_UpgradeTalent());
	}

	private IEnumerator IE_UpgradeTalent()
	{
		// The first learn always gives talent 1. Later learns pick a random item id.
		int learnId = ((BasePrefData<TalentData>.Instance.Level == 0) ? 1 : (RandomTool.Range(0, wndItems.Count) + 1));
		// The outcome is saved before any animation runs. The rest of the coroutine only shows a
		// result that is already decided.
		BasePrefData<TalentData>.Instance.Upgrade(learnId);
		RefreshStatus();
		int lastIndex = 0;
		RandomValue(ref lastIndex);
		GetWndItem(lastIndex).Selected = true;
		// Fast phase: 15 hops, with the first 5 at 0.3 s each and the rest at 0.1 s.
		for (int i = 0; i < 15; i++)
		{
			yield return new WaitForSeconds((i < 5) ? 0.3f : 0.1f);
			GetWndItem(lastIndex).Selected = false;
			RandomValue(ref lastIndex);
			GetWndItem(lastIndex).Selected = true;
		}
		// Slowdown phase: 5 more hops whose delays grow from 0.1 s to 0.3 s.
		for (int j = 0; j < 5; j++)
		{
			yield return new WaitForSeconds(0.1f + 0.05f * (float)j);
			GetWndItem(lastIndex).Selected = false;
			RandomValue(ref lastIndex);
			GetWndItem(lastIndex).Selected = true;
		}
		yield return new WaitForSeconds(0.2f);
		GetWndItem(lastIndex).Selected = false;
		WndItemTalent wndItem = GetWndItem(learnId - 1);
		wndItem.Selected = true;
		// Blinks the chosen item. It is lit on odd k, so it ends lit at k = 5 and is then cleared.
		for (int k = 0; k < 6; k++)
		{
			yield return new WaitForSeconds(0.15f);
			wndItem.Selected = k % 2 == 1;
		}
		yield return new WaitForSeconds(0.15f);
		wndItem.Selected = false;
		// The blocker stays up until the result window calls back.
		BaseWndSingleton<WndTalentResult, WndTalentResultMono>.Instance.Show(learnId, GetWndItem(learnId - 1).imgIcon.sprite, delegate(int id)
		{
			GetWndItem(id - 1).SetData(id);
			blockCanvas.SetActive(value: false);
		});
	}

	private void RandomValue(ref int value)
	{
		// The list is kept and cleared between calls.
		if (values == null)
		{
			values = new List<int>();
		}
		else
		{
			values.Clear();
		}
		for (int i = 0; i < wndItems.Count; i++)
		{
			values.Add(i);
		}
		// The current index is excluded, so each hop moves the highlight to a different item.
		values.Remove(value);
		value = values[RandomTool.Range(0, values.Count)];
	}

	public void UpgradeOnClick(bool free)
	{
		if (free)
		{
			AdsManager.instance.ShowRewardVideo(ADType.Ads_Talent, UpgradeTalent);
			return;
		}
		int num = LearnCost * (BasePrefData<TalentData>.Instance.Level + 1);
		if (CommonFunction.CanBuyByGD(num))
		{
			CommonFunction.ProcessingPlayerGold(num, costItem: false, UpgradeTalent);
			return;
		}
		// The gold shortfall is turned into diamonds, rounded up, using the Diamond2Gold rate.
		// After the exchange, the same paid path runs again.
		long num2 = num - GameDataManager.PlayerCurrencyGD;
		BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>.Instance.Show(Mathf.CeilToInt((float)num2 / (float)CommonFunction.Diamond2Gold), delegate
		{
			UpgradeOnClick(free: false);
		});
	}
}

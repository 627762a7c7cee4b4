/*
 * Shows the reward from opening a chest, either as one prize or as a ten-draw. OpenChest
 * (currency), OpenChestByKey (key) and OpenChest_Ten each set the shared fields openType,
 * openCount, openOriginal and openCost. They then draw through GetDrop and hand the result to
 * ShowReward or the ten-item path, which both spawn a chest effect and run a DOTween reveal.
 * OpenOnClick reads the same fields to open again: by key while the key badge is visible,
 * otherwise by charging openCost and calling OpenChest with openCount + 1. GetDrop reads openCost,
 * so every caller must set it before drawing.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WndChestReward : BaseWndSingleton<WndChestReward, WndChestRewardMono>
{
	/// <summary>
	/// Chest type; 1 selects the first chest's effect and key, any other value the second.
	/// </summary>
	private int openType;
	/// <summary>
	/// How many paid opens have happened in a row; CalcOpenCost uses it, and each reopen passes it
	/// plus one.
	/// </summary>
	private int openCount;
	/// <summary>
	/// Full price before the discount, shown struck through beside the discounted cost.
	/// </summary>
	private int openOriginal;
	/// <summary>
	/// Discounted price of the next open; -1 in key mode, and OpenOnClick charges only when it is
	/// above zero.
	/// </summary>
	private int openCost;

	/// <summary>
	/// Effect spawned by PlayChestFx, destroyed when the reveal animation shrinks transFx.
	/// </summary>
	private GameObject m_goFx;

	/// <summary>
	/// Reused buffer for the ten-draw results; cleared on each call.
	/// </summary>
	private List<DropData> drops = new List<DropData>();

	public override void OnInit(GameObject _wnd)
	{
		base.OnInit(_wnd);

		CommonFunction.SetButtonClick(mono.btnReturn, OnClose);
		CommonFunction.SetButtonClick(mono.btnOpen, OpenOnClick);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnOpen()
	{
		base.OnOpen();

		// The labels are fetched by language id on every open, so they follow the current
		// language.
		CommonFunction.SetText(mono.TxtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2085));
		CommonFunction.SetText(mono.txtOpen, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2018));
		CommonFunction.SetText(mono.txtReturn, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1107));
		mono.transform.SetAsLastSibling();

		// Hidden here so a currency open never shows the key badge unless OpenChestByKey turns it
		// on again.
		CommonFunction.SetObjActive(mono.goKey, false);
	}

	public void OpenChest(int type, int diamond, int count = 1, bool banAgain = false)
	{
		OnOpen();

		// openCount must be set before CalcOpenCost reads it, and openCost before GetDrop reads
		// it, so this order matters.
		openType = type;
		openCount = count;
		openOriginal = diamond;
		openCost = CalcOpenCost(type, diamond);
		ShowReward(GetDrop(type));

		// banAgain hides the reopen button entirely; otherwise the cost and struck original price
		// are shown and the key badge hidden.
		if (banAgain)
			CommonFunction.SetObjActive(mono.btnOpen.gameObject, false);
		else
		{
			CommonFunction.SetObjActive(mono.btnOpen.gameObject, true);
			CommonFunction.SetObjActive(mono.goCost, true);
			CommonFunction.SetObjActive(mono.goOriginal, true);

			CommonFunction.SetObjActive(mono.goKey, false);
		}
	}
	/// <summary>
	/// 开启钥匙宝箱
	/// </summary>
	/// <param name="type">宝箱类型</param>
	/// <param name="openAgain">是否可以再次开启</param>
	public void OpenChestByKey(int type, bool openAgain = true)
	{
		OnOpen();

		openType = type;
		// -1 marks a key open: OpenOnClick will not charge, and GetDrop takes the first-free
		// branch for type 2.
		openCost = -1;

		if (type == 1)
		{
			GameDataManager.ChestKey_1--;
			// A second key open is offered only if a key is left after this one is spent, e.g. one
			// key before gives zero after, so the button hides.
			if (openAgain)
				openAgain = (GameDataManager.ChestKey_1 > 0);
		}
		else
		{
			GameDataManager.ChestKey_2--;
			if (openAgain)
				openAgain = (GameDataManager.ChestKey_2 > 0);
		}
		// Tells other views that the key count for this type changed.
		Messenger<int>.Broadcast("RefreshKeyState", type);

		if (openAgain)
		{
			CommonFunction.SetObjActive(mono.btnOpen.gameObject, true);
			CommonFunction.SetObjActive(mono.goCost, false);
			CommonFunction.SetObjActive(mono.goOriginal, false);
			CommonFunction.SetObjActive(mono.goKey, true);
			CommonFunction.SetIcon(mono.imageKey, type == 1 ? "Icon_Key_1" : "Icon_Key_2");
		}
		else
			CommonFunction.SetObjActive(mono.btnOpen.gameObject, false);

		// The reward is drawn after the button state is set, since ShowReward may close the window
		// if the reward is missing.
		ShowReward(GetDrop(type));
	}
	/// <summary>
	/// 十连抽
	/// </summary>
	public void OpenChest_Ten(int type)
	{
		// Ten-draw never offers a reopen button and swaps the single-item area for the item grid.
		OnOpen();
		openType = type;

		CommonFunction.SetObjActive(mono.btnOpen.gameObject, false);
		CommonFunction.SetObjActive(mono.goReward, false);
		CommonFunction.SetObjActive(mono.goRewardItem, false);
		CommonFunction.SetObjActive(mono.goRewardItems, true);
		CommonFunction.SetObjActive(mono.goButton, false);

		// Every draw broadcasts the season-pass chest task, so one ten-draw counts as ten opens.
		drops.Clear();
		for (int i = 0; i < 10; i++) 
		{
			drops.Add(GetDrop(openType));
			MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.OpenChest_Total, null);
		}

		// Indexes mono.wndItems by draw number, so the array must hold at least ten entries.
		for(int i = 0; i < drops.Count; i++)
		{
			DropData dropData = drops[i];
			RewardData data = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(dropData.RewardId);

			// Items start hidden; PlayRewardsAnim activates each one in turn.
			mono.wndItems[i].gameObject.SetActive(false);
			mono.wndItems[i].SetData(data, true);
			mono.wndItems[i].AttachFx(0f);
			CommonFunction.AddNewReward(data, 1f);
		}

		PlayChestFx(openType == 1 ? "Chest1_Open" : "Chest2_Open");
		PlayRewardsAnim();
	}

	/// <summary>
    /// 计算开启宝箱的花费
    /// </summary>
	private int CalcOpenCost(int type, int original)
	{
		if (type == 1)
			return original - 10;
		else
			return original - 10 * type * Mathf.Min(openCount, 2);
	}
	/// <summary>
    /// 获取掉落
    /// </summary>
	private DropData GetDrop(int type)
	{
		// The player level is read from the stored level-up data and selects the drop table band.
		var _info = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
		int _lvl = _info.Get("Level").GetInt();
		// For type 2, the first paid open guarantees a drop of quality 4 and the first free or key
		// open one of quality 3. A PlayerPrefs flag records each case so it happens once, and if
		// no drop of that quality exists a plain random drop is used.
		if (type == 2)
		{
			if (openCost > 0 && PlayerPrefs.GetInt("EpicChest_FristOpen", 0) == 0)
			{
				PlayerPrefs.SetInt("EpicChest_FristOpen", 1);
				return BaseRefDataSingleton<RefDropList, DropData>.Instance.RandomByQuality(type, _lvl, 4) ?? BaseRefDataSingleton<RefDropList, DropData>.Instance.Random(type, _lvl);
			}
			else if (openCost <= 0 && PlayerPrefs.GetInt("EpicChest_FristFreeOpen", 0) == 0)
			{
				PlayerPrefs.SetInt("EpicChest_FristFreeOpen", 1);
				return BaseRefDataSingleton<RefDropList, DropData>.Instance.RandomByQuality(type, _lvl, 3) ?? BaseRefDataSingleton<RefDropList, DropData>.Instance.Random(type, _lvl);
			}
		}
		return BaseRefDataSingleton<RefDropList, DropData>.Instance.Random(type, _lvl);
	}
	/// <summary>
    /// 展示奖励
    /// </summary>
	private void ShowReward(DropData data)
	{
		CommonFunction.SetObjActive(mono.goReward, false);
		CommonFunction.SetObjActive(mono.goButton, false);

		CommonFunction.SetObjActive(mono.goRewardItem, true);
		CommonFunction.SetObjActive(mono.goRewardItems, false);

		RewardData reward = null;
		// While the tutorial chest is unlocked, type 1 yields a fixed reward instead of the drop.
		// This path skips the season-pass broadcast.
		if (WndToutorial.ChestIsUnLock && openType == 1)
		{
			reward = new RewardData()
			{
				RewardType = 5,
				RewardParam = 11003.ToString(),
			};
		}
		else
		{
			MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.OpenChest_Total);
			reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(data.RewardId);
		}

		// A missing reward row logs the id and closes the window without animating.
		if (reward == null)
		{
			Debug.LogError("Can't find reward " + data.RewardId);
			OnClose();
			return;
		}

		mono.wndItem.SetData(reward, true);
		mono.wndItem.AttachFx(0f);
		CommonFunction.AddNewReward(reward);

		CommonFunction.SetText(mono.txtCost, openCost + "");
		// Rich-text strike tags draw the original price crossed out.
		CommonFunction.SetText(mono.txtOriginal, "<s color=@FF0000>" + openOriginal + "</s>");

		PlayChestFx(openType == 1 ? "Chest1_Open" : "Chest2_Open");
		PlayRewardAnim();
	}
	/// <summary>
    /// 播放宝箱开启动画
    /// </summary>
    /// <param name="fxName"></param>
	private void PlayChestFx(string fxName)
	{
		// The effect prefab is loaded by name from Resources; if it is absent the reveal still
		// runs without an effect.
		GameObject fx = Resources.Load("Effect/UI/" + fxName) as GameObject;
		if (fx == null)
		{
			return;
		}

		// Reset because both reveal animations shrink transFx to zero at their end.
		mono.transFx.localScale = Vector3.one;
		m_goFx = Object.Instantiate(fx);
		m_goFx.transform.SetParent(mono.transFx);
		m_goFx.transform.localPosition = new Vector3(0, 0);
		m_goFx.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Timeline: a 1.2 s wait for the chest effect, then a pop to 1.2 and back. Then the name
	/// appears, then the count and description fade in only when they have text, then the effect
	/// shrinks and is destroyed, and last the buttons scale in from zero.
	/// </summary>
	private void PlayRewardAnim()
	{
		Sequence _seq = DOTween.Sequence();
		_seq.AppendInterval(1.2f);
		_seq.Append(mono.wndItem.transform.DOScale(1.2f, 0.3f).OnStart(delegate()
		{
			CommonFunction.SetObjActive(mono.wndItem.txtName.gameObject, false);
			CommonFunction.SetObjActive(mono.wndItem.txtNum.gameObject, false);
			CommonFunction.SetObjActive(mono.wndItem.txtDesc.gameObject, false);
			CommonFunction.SetObjActive(mono.goReward, true);

			// Texts are hidden and faded to zero first so the later steps can reveal them in
			// order.
			if (mono.wndItem.txtName)
				mono.wndItem.txtName.transform.localScale = Vector3.one * 1.2f;
			if (mono.wndItem.txtNum)
				mono.wndItem.txtNum.DOFade(0, 0.1f);
			if (mono.wndItem.txtDesc)
				mono.wndItem.txtDesc.DOFade(0, 0.1f);
			if (mono.goButton)
				mono.goButton.transform.localScale = Vector3.zero;
		}));
		_seq.Append(mono.wndItem.transform.DOScale(1f, 0.3f));
		_seq.Append(mono.wndItem.txtName.transform.DOScale(1f, 0.25f).OnStart(delegate()
		{
			CommonFunction.SetObjActive(mono.wndItem.txtName.gameObject, true);
		}));
		if (mono.wndItem.txtNum && !string.IsNullOrEmpty(mono.wndItem.txtNum.text))
		{
			_seq.Append(mono.wndItem.txtNum.DOFade(1, 0.25f).OnStart(delegate ()
			{
				CommonFunction.SetObjActive(mono.wndItem.txtNum.gameObject, true);
			}));
		}
		if (mono.wndItem.txtDesc && !string.IsNullOrEmpty(mono.wndItem.txtDesc.text))
		{
			_seq.Append(mono.wndItem.txtDesc.DOFade(1, 0.25f).OnStart(delegate ()
			{
				CommonFunction.SetObjActive(mono.wndItem.txtDesc.gameObject, true);
			}));
		}
		_seq.Append(mono.transFx.DOScale(0, 0.25f).OnComplete(delegate()
		{
			if (m_goFx)
				Object.Destroy(m_goFx);
		}));
		_seq.Append(mono.goButton.transform.DOScale(1f, 0.25f).OnStart(delegate()
		{
			CommonFunction.SetObjActive(mono.goButton.gameObject, true);
		}));

		_seq.Play();
	}

	/// <summary>
	/// After the opening pop, the effect shrink runs as a separate tween from OnComplete, so it
	/// overlaps the item reveals. Each non-null item is then activated and popped in turn, and the
	/// buttons come last.
	/// </summary>
	private void PlayRewardsAnim()
	{
		Sequence _seq = DOTween.Sequence();
		_seq.AppendInterval(1.2f);
		_seq.Append(mono.wndItem.transform.DOScale(1.2f, 0.3f).OnStart(delegate ()
		{
			CommonFunction.SetObjActive(mono.goReward, true);
			if (mono.goButton)
				mono.goButton.transform.localScale = Vector3.zero;
		})
		.OnComplete(delegate()
		{
			mono.transFx.DOScale(0, 0.25f).OnComplete(delegate()
			{
				if (m_goFx)
					Object.Destroy(m_goFx);
			});
		}));
		foreach(var item in mono.wndItems)
		{
			if (item == null)
				continue;

			_seq.Append(item.transform.DOScale(1.2f, 0.3f).OnStart(delegate ()
			{
				item.gameObject.SetActive(true);
			}));
			_seq.Append(item.transform.DOScale(1f, 0.3f));
		}
		_seq.Append(mono.goButton.transform.DOScale(1f, 0.25f).OnStart(delegate ()
		{
			CommonFunction.SetObjActive(mono.goButton.gameObject, true);
		}));

		_seq.Play();
	}

	void OpenOnClick()
	{
		// An active key badge means the last open used a key, so the next open is by key too.
		// Otherwise it charges openCost and reopens with a higher count. Nothing happens when
		// openCost is zero or less.
		if (mono.goKey.activeSelf)
			OpenChestByKey(openType, true);
		else if (openCost > 0)
		{
			CommonFunction.ProcessingPlayerCT(openCost, false, delegate ()
			{
				OpenChest(openType, openOriginal, openCount + 1);
			});
		}
	}

	public override void OnClose()
	{
		// After closing, the tutorial re-checks its step, so a tutorial chest open can advance it.
		base.OnClose();

		WndToutorial.CheckStep();
	}
}

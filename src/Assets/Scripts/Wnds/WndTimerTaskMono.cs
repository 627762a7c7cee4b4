/*
 * Drives one row of the timed-task list: task text, reward items, a countdown with a progress bar,
 * start and claim buttons, and a rendered model. lastTime holds the row state. A positive value is
 * seconds left for a running or cooling task, 0 means finished and claimable, and -1 means idle
 * and startable. Refresh derives it from the saved TimeTasks info and a server timestamp.
 * Countdown is called repeatedly from outside and lowers it by one each call. Starting and
 * claiming both fetch a server timestamp, update and save the info, then refresh the row. Tasks
 * lasting 14400 or more can be claimed early for a share of the rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class WndItemTimerTaskMono : MonoBehaviour
{
	public TextMeshProUGUI txtName;

	public TextMeshProUGUI txtDesc;

	public TextMeshProUGUI txtReward;

	public Transform transGrid;

	public WndItemRewardMono rewardMono;

	public GameObject goState;

	public TextMeshProUGUI txtState;

	public Slider slider;

	public TextMeshProUGUI txtCountdown;

	public GameObject btnRecvTask;

	public TextMeshProUGUI txtRecvTask;

	public GameObject btnRecvReward;

	public TextMeshProUGUI txtRecvReward;

	[Space]
	public GameObject goRenderTexture;

	public GameObject goFx;

	private TaskModelCtrl modelCtrl = new TaskModelCtrl();

	private UIModelRenderer modelRenderer;

	private int lastTime;

	private bool isCooling;

	public TaskData Data { get; private set; }

	public WndItemTimerTaskState State { get; private set; }

	private List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();

	private string extraReward;

	private float extraRewardPer;

	private void Awake()
	{
		CommonFunction.SetButtonClick(btnRecvTask, RecvTaskOnClick);
		CommonFunction.SetButtonClick(btnRecvReward, RecvRewardOnClick);
	}

	public void SetData(TaskData data, long dt)
	{
		Data = data;
		SetRewardData(Data.Rewards);
		Refresh(dt);
	}

	private void SetRewardData(string data)
	{
		int[] ints = ValueParseTool.ToInts(data);
		for (int i = 0; i < ints.Length; i++)
		{
			WndItemRewardMono newItem = CommonFunction.GetNewItem(ref lstReward, i, transGrid);
			newItem.SetData(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(ints[i]));
			// Each reward's id is passed as the click argument, so tapping a reward opens its info
			// window.
			ClickEventListener.Get(newItem.imgQuality.gameObject).RegistOnClick(delegate (object obj)
			{
				BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.Show((int)obj);
			}, ints[i]);
		}
	}

	public void Refresh(long dt)
	{
		CommonFunction.SetText(txtReward, 2119);
		CommonFunction.SetText(txtName, Data.GetName());
		CommonFunction.SetText(txtDesc, Data.GetDesc());
		CommonFunction.SetText(txtRecvTask, 2134);
		CommonFunction.SetText(txtRecvReward, 2135);
		TimeTasks.Info info = GameDataManager.PlayerTimeTasks.Get(Data.Id);
		if (info != null)
		{
			// Converts the saved deadline into remaining time. For example, Time 1000 at dt 940
			// gives 60. A deadline already passed clamps to 0, which means claimable, and Time 0
			// means idle (-1).
			lastTime = ((info.Time == 0) ? (-1) : Mathf.Max(0, (int)(info.Time - dt)));
			isCooling = info.Cooling;
			// A cooldown that has run out goes straight to idle instead of claimable.
			if (isCooling && lastTime <= 0)
			{
				isCooling = false;
				lastTime = -1;
			}
			RefreshState();
			return;
		}
		// A task with no saved info hides every control and does not call RefreshState.
		lastTime = 0;
		CommonFunction.SetObjActive(slider.gameObject, state: false);
		CommonFunction.SetObjActive(btnRecvTask, state: false);
		CommonFunction.SetObjActive(btnRecvReward, state: false);
		CommonFunction.SetText(txtState, string.Empty);
		CommonFunction.SetObjActive(goState, state: false);
	}

	private void RefreshState()
	{
		if (lastTime > 0)
		{
			// Text 2129 is for running and 2130 for cooling. The model dances while running and
			// idles while cooling.
			CommonFunction.SetText(txtState, (!isCooling) ? 2129 : 2130);
			CommonFunction.SetObjActive(goState, state: true);
			CommonFunction.SetObjActive(btnRecvTask, state: false);
			CommonFunction.SetObjActive(btnRecvReward, state: false);
			CommonFunction.SetObjActive(slider.gameObject, state: true);
			Countdown(count: false);
			modelCtrl.SetState((!isCooling) ? 2 : 1);
		}
		else if (lastTime == 0)
		{
			CommonFunction.SetText(txtState, string.Empty);
			CommonFunction.SetObjActive(goState, state: false);
			CommonFunction.SetObjActive(btnRecvTask, state: false);
			CommonFunction.SetObjActive(btnRecvReward, state: true);
			CommonFunction.SetObjActive(slider.gameObject, state: false);
			// Tells the parent window that this task has finished.
			BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.UpdateTaskState(true, Data.Id);
			modelCtrl.SetState(1);
		}
		else
		{
			CommonFunction.SetText(txtState, string.Empty);
			CommonFunction.SetObjActive(goState, state: false);
			CommonFunction.SetObjActive(btnRecvTask, state: true);
			CommonFunction.SetObjActive(btnRecvReward, state: false);
			CommonFunction.SetObjActive(slider.gameObject, state: false);
			modelCtrl.SetState(1);
		}
		// The effect object is shown only while the model is in the dance state.
		if (modelCtrl != null && modelCtrl.State == 2)
		{
			goFx.SetActive(value: true);
		}
		else
		{
			goFx.SetActive(value: false);
		}
	}

	public void Countdown(bool count = true)
	{
		if (lastTime > 0)
		{
			// Example: lastTime 3725 gives 1 h, 2 min, 5 s. Hours are omitted when zero, and
			// minutes are omitted only when hours are zero too.
			int num = lastTime / 3600;
			int num2 = lastTime % 3600 / 60;
			int num3 = lastTime % 60;
			CommonFunction.SetText(txtCountdown, ((num <= 0) ? string.Empty : BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2131, num)) + ((num2 <= 0 && num <= 0) ? string.Empty : BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2132, num2)) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2133, num3));
			if (isCooling)
			{
				// Cooldowns have a fixed length of 14400.
				slider.value = (float)(14400 - lastTime) / 14400f;
			}
			else
			{
				// Example: Num 14400 with lastTime 3600 gives an elapsed time of 10800 and a
				// slider value of 0.75.
				int num4 = Data.Num - lastTime;
				slider.value = (float)num4 / (float)Data.Num;
				bool flag = false;
				// Long tasks update the partial reward counts every fifth elapsed second, or on
				// any non-counting call. For example, a reward of 10 at 0.75 shows "7/10". Rewards
				// with a count of 1 keep their label.
				if (Data.Num >= 14400 && (num4 % 5 == 0 || !count))
				{
					float num5 = (float)num4 / (float)Data.Num;
					for (int i = 0; i < lstReward.Count; i++)
					{
						WndItemRewardMono wndItemRewardMono = lstReward[i];
						if (wndItemRewardMono.Num > 1)
						{
							int num6 = Mathf.FloorToInt((float)wndItemRewardMono.Num * num5);
							flag = (flag || num6 > 0);
							CommonFunction.SetText(wndItemRewardMono.txtNum, num6 + "/" + wndItemRewardMono.Num);
						}
					}
				}
				// Once any partial count reaches 1, the claim button appears early while the
				// countdown keeps running.
				if (flag)
				{
					CommonFunction.SetText(txtState, string.Empty);
					CommonFunction.SetObjActive(goState, state: false);
					CommonFunction.SetObjActive(btnRecvTask, state: false);
					CommonFunction.SetObjActive(btnRecvReward, state: true);
				}
			}
			// The decrement happens after the display, so each call shows the value from before
			// it.
			if (count)
			{
				lastTime--;
			}
		}
		else
		{
			// Idle rows (-1) have nothing to count.
			if (lastTime != 0)
			{
				return;
			}
			// At zero, a finished cooldown returns the row to idle. A finished task becomes
			// claimable.
			if (isCooling)
			{
				isCooling = false;
				lastTime = -1;
			}
			RefreshState();
			if (Data.Num >= 14400)
			{
				ResetRewardNum();
			}
		}
	}

	private void RecvTaskOnClick(GameObject go)
	{
		BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(btnRecvTask.transform.position);
		MgrNewMain.instance.OnGetNetWebTimeStamp(delegate (long dt)
		{
			TimeTasks.Info info = GameDataManager.PlayerTimeTasks.Get(Data.Id);
			// The deadline is the server time plus the task duration.
			info.Time = dt + Data.Num;
			info.Cooling = false;
			lastTime = Data.Num;
			GameDataManager.SavePlayerTimeTasks();
			RefreshState();
			if ((bool)State)
			{
				State.Refresh(dt);
			}
		});
	}

	private void ResetRewardNum()
	{
		for (int i = 0; i < lstReward.Count; i++)
		{
			WndItemRewardMono wndItemRewardMono = lstReward[i];
			if (wndItemRewardMono.Num > 1)
			{
				CommonFunction.SetText(wndItemRewardMono.txtNum, "x" + wndItemRewardMono.Num);
			}
		}
	}

	private void RecvRewardOnClick(GameObject go)
	{
		float num = 1f;
		// An early claim on a long task pays the elapsed fraction. For example, with 3600 of 14400
		// left it pays 0.75.
		if (Data.Num >= 14400 && lastTime > 0)
		{
			num = (float)(Data.Num - lastTime) / (float)Data.Num;
		}
		BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.ShowTimerTaskReward(Data.Rewards, num, RecvRewardOnClick);
	}

	private void RecvRewardOnClick(float multiple)
	{
		BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(btnRecvReward.transform.position);
		// Only claims at multiple 1 can roll the bonus. The bonus share is a random count times
		// 0.1, and the bonus popup is queued through Dispatch.
		if (multiple == 1f && RandomTool.Range(0, 100) < 50)
		{
			extraReward = Data.Rewards;
			extraRewardPer = (float)RandomTool.Range(3, 11) * 0.1f;
			MgrNewMain.instance.Dispatch(delegate
			{
				BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.ShowExtraReward(extraReward, extraRewardPer, delegate(float v)
				{
					int[] ints = ValueParseTool.ToInts(extraReward);
					for (int i = 0; i < ints.Length; i++)
					{
						CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(ints[i]), extraRewardPer);
					}
				});
			});
		}
		MgrNewMain.instance.OnGetNetWebTimeStamp(delegate (long dt)
		{
			float num = 1f;
			int[] ints = ValueParseTool.ToInts(Data.Rewards);
			// The fraction is recomputed from the current lastTime, as in the early-claim check,
			// and combined with the multiple chosen in the reward window.
			if (Data.Num >= 14400 && lastTime > 0)
			{
				num = (float)(Data.Num - lastTime) / (float)Data.Num;
			}
			for (int num2 = 0; num2 < ints.Length; num2++)
			{
				CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(ints[num2]), num * multiple);
			}
			TimeTasks.Info info = GameDataManager.PlayerTimeTasks.Get(Data.Id);
			// One use is spent. CheckCooling decides whether a cooldown follows, and Time 0
			// returns the row to idle unless cooling is set below.
			info.Number--;
			info.Cooling = info.CheckCooling();
			info.Time = 0L;
			isCooling = info.Cooling;
			BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.UpdateTaskState(false, Data.Id);
			lastTime = -1;
			if (Data.Num >= 14400)
			{
				ResetRewardNum();
			}
			if (info.Cooling)
			{
				// The cooldown runs 14400 from server time.
				info.Time = dt + 14400;
				lastTime = 14400;
				// A limited task with no uses left is replaced by the reference task with the next
				// id, if one exists, and the row's text and rewards are rebuilt for it.
				if (info.Limit && info.Number <= 0)
				{
					TaskData taskData = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(info.Id + 1);
					if (taskData != null)
					{
						Data = taskData;
						info.ParseData(taskData);
						CommonFunction.SetText(txtName, Data.GetName());
						CommonFunction.SetText(txtDesc, Data.GetDesc());
						SetRewardData(Data.Rewards);
					}
				}
			}
			GameDataManager.SavePlayerTimeTasks();
			RefreshState();
			if ((bool)State)
			{
				State.Refresh(dt);
			}
		});
	}

	public void SetModel(int pos)
	{
		// Creates a 600×400 render target. The model is loaded asynchronously, and the callback
		// wires up the Animator.
		modelRenderer = UIModelRenderer.Create(goRenderTexture, 600, 400, 1f, false);
		modelCtrl.SetPos(pos);
		BaseMgrSingleton<MgrModel>.Instance.GetModelObj(modelCtrl.Data.Name, delegate (UiModelItem item)
		{
			GameObject gameObject = Object.Instantiate(item.obj);
			modelRenderer.SetModel(gameObject, modelCtrl.Data.Height, modelCtrl.Data.Scale, modelCtrl.Data.OffsetY, 5f);
			modelCtrl.Model = gameObject;
			modelCtrl.Animator = gameObject.GetComponentInChildren<Animator>();
			if ((bool)modelCtrl.Animator)
			{
				// AlwaysAnimate keeps the model animating even though it is only seen through the
				// render texture.
				modelCtrl.Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
				modelCtrl.Animator.applyRootMotion = false;
			}
			// Applies at least the idle state. States requested before loading were never
			// recorded, because SetState returns early while the Animator is null.
			modelCtrl.SetState((modelCtrl.State > 1) ? modelCtrl.State : 1);
		});
	}
}

/*
 * Guide variant of the normal-mode manager that claims the shared static instance and forwards
 * tutorial steps to the guide window's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGameMgr_Extensions_LavaGuide : MyGameMgr_Extensions_Normal
{
	void Awake()
	{
		MyGameMgr_Extensions_Normal.instance = this;
	}
	public void SetStep(int step)
	{
		BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.mono.GuideAnimator.SetInteger("step", step);
	}
}

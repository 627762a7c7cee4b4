/*
 * Sends two pooled effects from offsets beside the controller to a point dis ahead, each bowing
 * out to opposite sides, while the controller slides along the same line. Start records positions,
 * spawns the effects and probes the landing point. Action then moves a shared progress value,
 * _index, from 0 to 100. If the probe hit something, the run reverses at 100 and slides back to
 * the start. End recycles both effects and broadcasts 106 with false.
 */
using System;
using UnityEngine;

public class SkillTrigger_DoubleFxFlyCurve : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_DoubleFxFlyCurve(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName1, string fxName2, Vector3 fxOffset1, Vector3 fxOffset2, float dis) : base(index, subSkillBase, condition)
	{
		this._fxName1 = fxName1;
		this._fxName2 = fxName2;
		this._fxOffset1 = fxOffset1;
		this._fxOffset2 = fxOffset2;
		this._dis = dis;
	}

	public override void Start()
	{
		base.Start();
		this._index = 0f;
		this._isForward = true;
		this._playerStartPos = this._subSkill.Ctrl.transform.position;
		this._startPos1 = this._subSkill.Ctrl.SelfTrans.TransformPoint(this._fxOffset1);
		this._startPos2 = this._subSkill.Ctrl.SelfTrans.TransformPoint(this._fxOffset2);
		this._fx1 = GamePool.instance.GetGO(this._fxName1, true, GamePool.PoolType.Effect);
		this._fx2 = GamePool.instance.GetGO(this._fxName2, true, GamePool.PoolType.Effect);
		if (this._fx1 != null)
		{
			this._fx1.transform.position = this._startPos1;
			// Both effects start at a fixed height of 0.8, whatever the y of the offset.
			this._fx1.transform.position = new Vector3(this._fx1.transform.position.x, 0.8f, this._fx1.transform.position.z);
			this._fx1.transform.localScale = Vector3.one;
		}
		if (this._fx2 != null)
		{
			this._fx2.transform.position = this._startPos2;
			this._fx2.transform.position = new Vector3(this._fx2.transform.position.x, 0.8f, this._fx2.transform.position.z);
			this._fx2.transform.localScale = Vector3.one;
		}
		// The facing is flattened and the end y is forced to the controller's height, so the run
		// stays level.
		Vector3 vector = this.SubSkill.Ctrl.SelfTrans.forward;
		vector.y = 0f;
		this._endPos = this.SubSkill.Ctrl.transform.position + vector * this._dis;
		this._endPos.y = this.SubSkill.Ctrl.transform.position.y;
		// The bulge width is 3/16 of the run; for example, a level run of 8 gives a 1.5 sideways
		// peak.
		this._width = Vector3.Distance(this._endPos, this._subSkill.Ctrl.transform.position) / 8f * 1.5f;
		this._fx1.transform.LookAt(this._endPos);
		this._fx2.transform.LookAt(this._endPos);
		// A 0.4-radius sphere is cast 30 units down onto the end point; a hit makes the skill
		// return instead of ending there.
		this._hasObstacle = Physics.SphereCast(new Ray(this._endPos + new Vector3(0f, 30f, 0f), Vector3.down), 0.4f, 30f, 66560);
	}

	public override void Action()
	{
		base.Action();
		if (this._isForward)
		{
			// Progress rises by 180 per second, so reaching 100 takes about 0.56 s; the controller
			// uses the same fraction.
			this._index += 180f * Time.deltaTime;
			this.CurveFly(this._fx1, this._startPos1, this._endPos, true);
			this.CurveFly(this._fx2, this._startPos2, this._endPos, false);
			this._subSkill.Ctrl.transform.position = Vector3.Lerp(this._playerStartPos, this._endPos, this._index / 100f);
			if (this._index > 100f)
			{
				if (!this._hasObstacle)
				{
					this.End();
					return;
				}
				// Progress is clamped to 100 so the return starts exactly at the end point, and
				// the trail points are cleared before the effects turn back.
				this._index = 100f;
				if (this._fx1.GetComponent<FxDuration>() != null)
				{
					this._fx1.GetComponent<FxDuration>().ClearTrailRenderPoint();
				}
				if (this._fx2.GetComponent<FxDuration>() != null)
				{
					this._fx2.GetComponent<FxDuration>().ClearTrailRenderPoint();
				}
				this._fx1.transform.LookAt(this._startPos1);
				this._fx2.transform.LookAt(this._startPos2);
				this._isForward = false;
			}
		}
		else
		{
			// The return leg runs the same lerps from 100 down to 0 at the same rate.
			this._index -= 180f * Time.deltaTime;
			this._subSkill.Ctrl.transform.position = Vector3.Lerp(this._playerStartPos, this._endPos, this._index / 100f);
			this.CurveFly(this._fx1, this._startPos1, this._endPos, true);
			this.CurveFly(this._fx2, this._startPos2, this._endPos, false);
			if (this._index <= 0f)
			{
				this.End();
			}
		}
	}

	public override void End()
	{
		base.End();
		GamePool.instance.RecycleGO(this._fx1.name, this._fx1.transform);
		GamePool.instance.RecycleGO(this._fx2.name, this._fx2.transform);
		this.SubSkill.Notify.broadcast<bool>(106, false);
	}

	private void CurveFly(GameObject fx, Vector3 startPos, Vector3 endPos, bool isRight)
	{
		// The effect is placed on the straight line at _index/100, then pushed along its local x
		// by width·sin(fraction·π), which is 0 at both ends and full width at the middle; isRight
		// picks the side.
		Vector3 position = Vector3.Lerp(startPos, endPos, this._index / 100f);
		fx.transform.position = position;
		Vector3 localPosition = new Vector3((float)(isRight ? 1 : -1) * Mathf.Lerp(0f, this._width, Mathf.Sin(this._index / 100f * 3.1415927f)), 0f, 0f);
		position = fx.transform.TransformPoint(localPosition);
		fx.transform.position = position;
	}

	private string _fxName1;

	private string _fxName2;

	private Vector3 _fxOffset1;

	private Vector3 _fxOffset2;

	private GameObject _fx1;

	private GameObject _fx2;

	private bool _hasObstacle;

	private float _index;

	private Vector3 _startPos1;

	private Vector3 _startPos2;

	private Vector3 _endPos;

	private bool _isForward;

	private float _width;

	private Vector3 _playerStartPos;

	private float _dis;
}

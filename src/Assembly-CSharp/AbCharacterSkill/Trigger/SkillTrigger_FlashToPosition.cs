/*
 * Moves the caster at once, through SkillTools.GetFlashPoint, to a point derived from the skill
 * target, and ends in the same Start call.
 */
using UnityEngine;

public class SkillTrigger_FlashToPosition : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_FlashToPosition(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, bool sendEndMsg, bool rightNowPos, Vector3 offset) : base(index, subSkillBase, condition)
	{
		this._sendEndMsg = sendEndMsg;
		this._rightNowPos = rightNowPos;
		this._offset = offset;
	}

	public override void Start()
	{
		base.Start();
		// The point is either the stored target position or the target player's live position plus
		// _offset.
		if (!this._rightNowPos)
		{
			this._endPoint = this._subSkill.SkillTarget.TargerPos;
		}
		else
		{
			CharacterBaseCtrl playerCtrl = RoomDataManager.instance.GetPlayerCtrl(this._subSkill.SkillTarget.TargetId);
			// If the player is missing, the trigger ends without moving, and the end message is
			// still sent when _sendEndMsg is set.
			if (playerCtrl == null)
			{
				this.End();
				return;
			}
			this._endPoint = playerCtrl.SelfTrans.position + this._offset;
		}
		// The height stays at the caster's own y.
		this._endPoint.y = this.SubSkill.Ctrl.transform.position.y;
		this._subSkill.Ctrl.transform.position = SkillTools.GetFlashPoint(this.SubSkill.Ctrl.transform.position, this._endPoint);
		this.End();
	}

	public override void End()
	{
		base.End();
		// 106 with false is sent only when configured.
		if (this._sendEndMsg)
		{
			this.SubSkill.Notify.broadcast<bool>(106, false);
		}
	}

	private Vector3 _endPoint;

	private bool _sendEndMsg;

	private bool _rightNowPos;

	private Vector3 _offset;
}

/*
 * Gives a screen-flying bullet group an aimed launch. Switching Fly on turns the effect level
 * toward the nearest enemy, or to the owner's facing when no enemy is found, and places it at
 * _calculatePos. Switching it off while flying sets the return flag. Every call restarts the
 * shared timer.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayAround_FlyBulletGroup_Screen_Aim : SkillTrigger_PlayAround_FlyBulletGroup_Screen
{
	public SkillTrigger_PlayAround_FlyBulletGroup_Screen_Aim(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = -20, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{

	}

	protected override void ScreenFly()
	{
		base.ScreenFly();
	}

	public override void Fly(bool activeFly)
	{
		SetBlateAngle(true);
		if(activeFly)
		{
			CharacterBaseCtrl target = SkillTools.GetSkillTarget_MinDis(_subSkill.Ctrl,SkillTargetEnum.Enemy,true);
			if(target!= null)
			{
			    Vector3 toto = (target.modelEntity.Transform_FXParent.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
				// Zeroing y keeps only the horizontal direction, so a height gap between owner and
				// target never tilts the effect.
				toto.y = 0;
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(toto);
			}else{
			   	_subSkill.Fx.transform.rotation = _subSkill.Ctrl.SelfTrans.rotation;
			}
			_subSkill.Fx.transform.position = _calculatePos;
			_hasFlyBack = false;
		}
		else if(_activeFly)
		{
			_hasFlyBack = true;
		}

		_activeFly = activeFly;
		_curTime = 0;
	}
}

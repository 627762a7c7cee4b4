/*
 * Makes a character use one configured skill: find a target, chase it, and cast once it is in
 * range. The skill id is the first parameter. Its data gives the search rule, the cast range
 * (skill distance plus 3), the cooldown and the effect delay. While the skill is cooling down or
 * the character cannot attack, Action waits, and finishes once _finishTime has passed. Otherwise
 * it searches for a target and sends a move toward it every 0.2 s. CheckHazard casts when the
 * target is in range, starts the cooldown and schedules Finish for the effect delay plus 0.3 s
 * later. Finish also removes the target's entry from the skill component's target dictionary.
 */
using UnityEngine;

namespace AI
{
    public class AIActionUseSkill : AIActionBase
    {
        protected float _finishTime;
        protected float _followTime;
        protected float _raycastTime;
        protected float _searchTime;
        protected string _skillIdStr;
        protected float _skillPressTime;
        protected CharacterBaseCtrl _target;
        protected RuneSkillData _runeSkillDt;
        protected float _range;
        protected float _nextUseTime;
        /// <summary>
        /// True once the current time reaches _nextUseTime, meaning the skill is ready; it starts
        /// at 0, so the skill is ready at once.
        /// </summary>
        protected bool _isInCd { get { return Time.time >= _nextUseTime; } }

        public AIActionUseSkill(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
            string[] strParams = CommonFunction.ParseString(param);
            _skillIdStr = strParams[0];
            _runeSkillDt = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddRuneSkillData(_skillIdStr);
            // The 3-unit margin lets the cast begin slightly beyond the skill's listed distance.
            _range = _runeSkillDt.Distance + 3;
        }

        public override void Action()
        {
            // While waiting, nothing else runs. Because _finishTime starts at 0, a call that is
            // blocked before any cast finishes at once. After a cast at t=10 with a 0.5 delay,
            // blocked calls just return until t=10.8.
            if (_ctrl == null || !_isInCd || !_ctrl.CanAttack)
            {
                if (Time.time >= _finishTime)
                {
                    Finish();
                }
                return;
            }

            SearchTarget(); // 搜寻目标
            if (_target != null)
            {
                if (Time.time > _followTime)
                {
                    FollowTarget(); // 追踪目标
                }

                // FollowTarget can clear a dead target, hence the second null check.
                if (Time.time > _raycastTime && _target != null)
                {
                    CheckHazard(); // 检查危险
                }
            }
            if (Time.time > _searchTime)
            {
                SearchTarget();//再次搜索目标
            }
        }

        protected void SearchTarget()
        {
            // With no local player the action ends, and _finishTime is zeroed so later blocked
            // calls also finish at once.
            if (PlayerCtrl.LocalPlayerInstance == null)
            {
                Finish();
                _finishTime = 0;
                return;
            }

            // Sets the earliest time for the next search, 0.3 s later.
            _searchTime = Time.time + 0.3f;

            switch (_runeSkillDt.SearchType)
            {
                case RuneSkillData.SearchEnemyType.MinDis:
                    {
                        // MinDis passes a fixed 200 rather than _range; each other search type
                        // passes _range. A search type not listed here leaves _target unchanged.
                        _target = SkillTools.GetSkillTarget_MinDis(_ctrl, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, _ctrl.isRobot, 200f, true);
                    }
                    break;

                case RuneSkillData.SearchEnemyType.MaxDis:
                    {
                        _target = SkillTools.GetSkillTarget_MaxDis(_ctrl, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, _ctrl.isRobot, _range, true);
                    }
                    break;

                case RuneSkillData.SearchEnemyType.MinHp:
                    {
                        _target = SkillTools.GetSkillTarget_MinHp(_ctrl, _ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, _ctrl.isRobot, _range);
                    }
                    break;

                case RuneSkillData.SearchEnemyType.MaxHp:
                    {
                        _target = SkillTools.GetSkillTarget_MaxHp(_ctrl, _ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, _ctrl.isRobot, _range);
                    }
                    break;

                case RuneSkillData.SearchEnemyType.Random:
                    {
                        _target = SkillTools.GetSkillTarget_Random(_ctrl, _ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, _ctrl.isRobot, _range, null);
                    }
                    break;
                case RuneSkillData.SearchEnemyType.MinHpPercent:
                    {
                        _target = SkillTools.GetSkillTarget_MinHpPercent(_ctrl, _ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, _ctrl.isRobot, _range, false);
                    }
                    break;
            }
        }

        private void FollowTarget()
        {
            // 探知到目标则直接奔向目标位置
            if (_target.HasDead)
            {
                _target = null;
                return;
            }

            if (_target != null && !_target.HasDead)
            {
                _ctrl.MoveComponent.Move(_target.SelfTrans.position, 0, null);
                // Limits move orders to at most one every 0.2 s.
                _followTime = Time.time + 0.2f;
            }
        }

        protected void CheckHazard()
        {
            if (_target == null)
            {
                return;
            }

            if (!_ctrl.CanAttack)
            {
                // If the character cannot attack, the range check is put off for 0.4 s.
                _raycastTime = Time.time + 0.4f;
                return;
            }

            bool canAttack = true;
            // When the character targets itself, the range check is skipped and the cast always
            // proceeds.
            if (_ctrl != _target)
            {
                // Full 3D distance, so a height difference counts toward range.
                float targetDis = Vector3.Magnitude(_ctrl.transform.position - _target.transform.position);
                Vector3 targetDir = (_target.transform.position - _ctrl.transform.position).normalized;

                // For example, Distance 5 gives _range 8, so a target 9 units away is not cast at
                // and is still chased.
                if (targetDis > _range)
                {
                    canAttack = false;
                }
            }

            if (canAttack && _runeSkillDt != null)//可以攻击
            {
                Vector3 tmpPos;
                tmpPos = _target.transform.position;

                // Only the local player's controller records target id to skill id, and only the
                // first time per target.
                if (_ctrl == PlayerCtrl.LocalPlayerInstance && !_ctrl.SkillComponent.SkillTargetDic.ContainsKey(_target.OwnerID))
                {
                    _ctrl.SkillComponent.SkillTargetDic.Add(_target.OwnerID, _runeSkillDt.SkillId);
                }

                _ctrl.SkillComponent.TryUseSkill(_runeSkillDt.SkillId, _target, tmpPos);

                // The cooldown starts right after the attempt; TryUseSkill's result is not
                // checked.
                GoToCD();
                _ctrl.MoveComponent.Stop();

                float delay = _runeSkillDt.RuneFxData.Delay;
                // There are two routes to Finish: Action's waiting branch once _finishTime passes,
                // and a timer with the same delay in milliseconds. A 0.5 s delay gives 800 ms.
                _finishTime = Time.time + delay + 0.3f;
                TimerSystem.Inst.AddModeTimer(Mathf.RoundToInt((delay + 0.3f) * 1000), new Callback(Finish), true);
            }
        }

        protected void GoToCD()
        {
            // The SkillCd bonus shortens the cooldown: CD 6 with a bonus of 1.5 at t=20 makes the
            // skill ready at 24.5. A bonus of at least CD makes it ready at once.
            _nextUseTime = Time.time + _runeSkillDt.CD - _ctrl.TotalAddition.Add.SkillCd;
        }

        public override void Finish()
        {
            // Finish can run twice, from the timer and from Action; the second call only sets the
            // state, because _target is already null.
            _state = AiLogicState.Finished;
            if (_target != null)
            {
                if (_ctrl.SkillComponent.SkillTargetDic.ContainsKey(_target.OwnerID))
                {
                    _ctrl.SkillComponent.SkillTargetDic.Remove(_target.OwnerID);
                }
                _target = null;
            }
        }

    }
}

/*
 * Factory that turns configuration data into AI actions and conditions. GetAIAction casts the
 * numeric ActionType to the ActionType enum and builds the matching AIActionBase subclass, passing
 * ActionParam1 to it. GetCondition maps a Condition value to the ConditionBase subclass built from
 * the param string. The class derives from MonoBehaviour, but both methods are static and read no
 * instance state.
 */
using UnityEngine;

namespace AI
{
    public class AIHelper : MonoBehaviour
    {
        public static AIActionBase GetAIAction(CharacterBaseCtrl ctrl,AIActionData dt)
        {
            AIActionBase result = null;
            // The integer is cast without a range check, so a value outside the enum falls to
            // default.
            ActionType actionType = (ActionType)dt.ActionType;
            switch (actionType)
            {
                case ActionType.UseSkill:
                    result = new AIActionUseSkill(ctrl, dt.ActionParam1);
                    break;
                case ActionType.UseSkillOnly:
                    result = new AIActionUseSkillOnly(ctrl, dt.ActionParam1);
                    break;
                case ActionType.Escape:
                    result = new AIActionEscape(ctrl, dt.ActionParam1);
                    break;
                case ActionType.GoToPos:
                    result = new AIActionGoToPos(ctrl, dt.ActionParam1);
                    break;
                case ActionType.Saunter:

                    result = new AIActionSaunter(ctrl, dt.ActionParam1);
                    break;
                case ActionType.Expression:

                    result = new AIActionExpression(ctrl, dt.ActionParam1);
                    break;
                case ActionType.Stand:
                    result = new AIActionStand(ctrl, dt.ActionParam1);
                    break;
                case ActionType.MoveForward:
                    result = new AIActionMoveForward(ctrl, dt.ActionParam1);
                    break;
                case ActionType.MoveForwardTurnToTarget:
                    result = new AIActionMoveForward_TurnToTarget(ctrl, dt.ActionParam1);
                    break;
                case ActionType.MoveToTarget:
                    result = new AIActionMoveToTargetPosition(ctrl, dt.ActionParam1);
                    break;
                case ActionType.Follow:
                    result = new AIActionFollow(ctrl, dt.ActionParam1);
                    break;
                case ActionType.AstarFollow:
                    result = new AIActionAstarFollow(ctrl, dt.ActionParam1);
                    break;
                case ActionType.FixedPath:
                    result = new AIActionFixedPath(ctrl, dt.ActionParam1);
                    break;
                case ActionType.MoveForwardAndTarget:
                    result = new AIActionMoveForwardAndTarget(ctrl, dt.ActionParam1);
                    break;
                case ActionType.AstarFollowAndKillSelf:
                    result = new AIActionAstarFollowAndKillSelf(ctrl, dt.ActionParam1);
                    break;
                // GetScore, GoToLand, GoToSaveLand and UseMoveSkill build nothing, so the method
                // returns null for them, and callers must handle a null action.
                case ActionType.GetScore:
                    break;
                case ActionType.GoToLand:

                    break;
                case ActionType.GoToSaveLand:
                    break;
                case ActionType.UseMoveSkill:
                    break;
                // An unlisted action value yields an AIActionNone built from the same parameter,
                // not null.
                default:
                    result = new AIActionNone(ctrl, dt.ActionParam1);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Each condition receives the raw param string, and its constructor parses it in its own
        /// format, such as a single number for the health checks or "state|value" for PlayerState.
        /// </summary>
        public static ConditionBase GetCondition(Condition conditionType, string param)
        {
            ConditionBase result = null;
            switch (conditionType)
            {
                case Condition.BelowHp:
                    result = new ConditionHpLimit(param);
                    break;
                case Condition.ExceedHp:
                    result = new ConditionExceedHp(param);
                    break;
                case Condition.SkillCD:
                    result = new ConditionSkillCD(param);
                    break;
                case Condition.FoundEnemy:
                    result = new ConditionEnemy(param);
                    break;
                case Condition.BeAttack:
                    result = new ConditionBeAttack(param);
                    break;
                case Condition.PlayerState:
                    result = new ConditionPlayerState(param);
                    break;
                case Condition.ReceiveGuideMsg:
                    result = new ConditionReceiveGuideMsg(param);
                    break;
                case Condition.JoyStickStop:
                    result = new ConditionJoystickStop(param);
                    break;
                case Condition.NotUsingSkill:
                    result = new ConditionNotUsingSkill(param);
                    break;
                case Condition.WaitMoment:
                    result = new ConditionWaitMoment(param);
                    break;
                case Condition.WaitPublicCD:
                    result = new ConditionWaitPublicCD(param);
                    break;
                case Condition.SummonNumLimit:
                    result = new ConditionSummonNumLimit(param);
                    break;
                // An unlisted condition returns null, unlike GetAIAction, which falls back to a
                // no-op action.
                default:
                    break;
            }
            return result;
        }

    }

}

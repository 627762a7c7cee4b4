/*
 * Turns joystick input into player movement. The start and end of a drag broadcast operate-begin
 * and skill-trigger messages on the controller's Notify channel. JoyStickControlMove runs on each
 * input update to rotate and move the character relative to the main camera's yaw. The
 * MoveComponent overrides are empty apart from ResetLastDir, which clears the cached stick
 * direction.
 */
using UnityEngine;

public class PlayerMoveComponent : MoveComponent, IJoyStickMove
{
    /// <summary>
    /// The last stick direction seen; MoveRotation, camera yaw included, is recomputed only when
    /// the input differs from it, so a camera turn during a steady hold is picked up only when the
    /// stick moves.
    /// </summary>
    protected Vector2 lastDir;

    public bool JoystickStop { get; set; }
    public void JoyStickMoveStart()
    {
        // Ignored outside the MissionStart state or once the character is dead.
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || _ctrl.HasDead)
            return;
        JoystickStop = false;

        _ctrl.Notify.broadcast<bool>((ushort)MessageID.MsgID_PlayerCtrl_OperateBegin, true);
        // Fires the JoyStickMove passive trigger and sends the stop-trigger message for
        // JoyStickStop with false, mirroring the two calls in JoyStickMoveEnd.
        _ctrl.Notify.broadcast<SkillTrigger.ConditionType, PassiveItemParam>((ushort)MessageID.MsgID_SkillTrigger, SkillTrigger.ConditionType.JoyStickMove, new PassiveItemParam(null, _ctrl.OwnerID, _ctrl.SelfTrans.position));//为了施加被动技能，放在这里
        _ctrl.Notify.broadcast<SkillTrigger.ConditionType, bool>((ushort)MessageID.MsgID_StopMoveSkillTrigger, SkillTrigger.ConditionType.JoyStickStop, false);//为了施加被动技能，放在这里
    }

    public void JoyStickMoveEnd(bool empty)
    {
        // The animation is reset before the state checks, so this happens even outside a mission
        // or after death.
        _ctrl.modelEntity.PlayMove(0);
        _ctrl.modelEntity.SetRandom(RandomTool.Range(1, 3));

        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || _ctrl.HasDead)
            return;
        JoystickStop = true;

        // Below guide level 2, JoystickStop is still set but none of the end messages are
        // broadcast.
        if (GameDataManager.HandGuideLevel < 2)//在最后一次手指引导之前，不让广播这个事件。
        {
            return;
        }


        _ctrl.Notify.broadcast<bool>((ushort)MessageID.MsgID_PlayerCtrl_OperateBegin, false);
        _ctrl.Notify.broadcast<SkillTrigger.ConditionType, bool>((ushort)MessageID.MsgID_StopMoveSkillTrigger, SkillTrigger.ConditionType.JoyStickMove, false);//为了施加被动技能，放在这里
        _ctrl.Notify.broadcast<SkillTrigger.ConditionType, PassiveItemParam>((ushort)MessageID.MsgID_SkillTrigger, SkillTrigger.ConditionType.JoyStickStop, new PassiveItemParam(null, _ctrl.OwnerID, _ctrl.SelfTrans.position));//为了施加被动技能，放在这里

    }

    /// <summary>
    /// 传过来的direction是归一化的值
    /// 输入方向
    /// </summary>
    /// <param name="direction"></param>
    public void JoyStickControlMove(Vector2 direction)
    {
        if (!_ctrl.CanMove)
            return;
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
            return;
        _ctrl.modelEntity.PlayMove(1);

        //   如果是固定转向，则角色的转向交给摇杆来控制
        //	  如果是自由转向，则移动方向被actionContoller里面的相机方向决定
        if (_ctrl.canMoveButRotate)
        {
            // Zero input keeps the previous MoveRotation.
            if (direction != Vector2.zero && direction != lastDir)
            {
                lastDir = direction;
                _ctrl.MoveRotation =
                Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) *
                Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
            }
            if (_ctrl.playerStateNum[(int)PlayerState.Root] == 0)
            {
                // Runs only while the Root state count is zero; this branch moves along
                // MoveForward scaled by deltaTime and MoveSpeed.
                var moveDir = (_ctrl.MoveForward) * (Time.deltaTime * _ctrl.MoveSpeed);
               
                _ctrl.Move(moveDir);
            }

        }
        else
        {
            if (direction != Vector2.zero)
            {
                if (direction != lastDir)
                {
                    lastDir = direction;
                    _ctrl.MoveRotation = 
                    Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) *
                    Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
                }

                // Expects _ctrl to be a PlayerCtrl; while it uses a skill the body keeps its
                // facing, and otherwise it turns 5% of the remaining angle on each call.
                if (!(_ctrl as PlayerCtrl).UsingSkill)
                {
                    _ctrl.SelfRotation =
                    Quaternion.Lerp(_ctrl.SelfTrans.rotation, _ctrl.MoveRotation, 0.05f);
                }
            }

            if (_ctrl.playerStateNum[(int)PlayerState.Root] == 0)
            {
                // Passes the stick direction rotated by the camera yaw, without deltaTime or
                // speed; stick (0, 1) with camera yaw 90 gives world (1, 0, 0).
                var moveDir = (Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * new Vector3(direction.x, 0, direction.y));
                
                _ctrl.Move(moveDir);
            }

        }

        // Restores a slowed animator to normal speed when the character may attack.
        if (_ctrl.CanAttack && _ctrl.modelEntity.AnimatorSpeed < 1)
            _ctrl.modelEntity.AnimatorSpeed = 1;
    }



    public override void Clear()
    {
    }

    public override void Move(Vector3 NextPoint, float stopDis, Callback MoveFinish)
    {
    }

    public override void OnUpdate()
    {
    }

    public override void SmartMove(Vector3 lookAtV3)
    {
    }

    public override void Stop()
    {
    }

    public override void ResetLastDir()
    {
        lastDir = Vector3.zero;
    }
}

/*
 * Drives an AI character toward a target point each frame, following a NavMesh path corner by
 * corner when the scene has a navmesh and steering straight at the point otherwise. Move records
 * the target, stop distance and callback, then GotoDestionation builds the path. OnUpdate steers
 * through SmartMove until the target or last corner is within tolerance, then MoveFinish fires the
 * callback once and plays the idle move state. A once-per-second screen check teleports or kills
 * AIs that stay outside the 2D canvas.
 */
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
public class AIMoveComponent : MoveComponent
{
    protected Vector3 _lastDirV3;
    /// <summary>
    /// Invoked and cleared by MoveFinish, so each callback passed to Move fires at most once.
    /// </summary>
    private Callback _moveFinish;
    private float _stopDis;
    private NavMeshPath _path;
    private int _index;
    private Vector3 _moveDir;
    private Vector3 _nextPoint;
    private bool _hasNextPoint;
    private bool _run;
    private bool _resetPos;
    private float _timeOutClock;
    /// <summary>
    /// Counts down from one second, so the screen check in CheckScreenTimeOut runs about once per
    /// second.
    /// </summary>
    private float _checkInterval = 1f;
    NavMeshHit hit;
    public override void Init(CharacterBaseCtrl ctrl)
    {
        base.Init(ctrl);
        _path = new NavMeshPath();
    }
    /// <summary>
    /// Clearing the corners makes the path branch of OnUpdate stop stepping before the callback
    /// fires.
    /// </summary>
    public override void Stop()
    {
        _path.ClearCorners();
        MoveFinish();
    }
    public override void Move(Vector3 NextPoint, float stopDis, Callback MoveFinish)
    {
        _hasNextPoint = true;
        _nextPoint = NextPoint;
        _stopDis = stopDis;
        _moveFinish = MoveFinish;
        // May finish immediately, invoking the callback before the move animation below starts.
        GotoDestionation(_nextPoint);

        _ctrl.modelEntity.PlayMove(1);
    }
    public override void OnUpdate()
    {
        if (_ctrl == null)
        {
            return;
        }

        if (_ctrl.TestAI)
        {
            return;
        }

        // Runs before the dead, paused and mode-end checks, so the off-screen timer keeps counting
        // in those states.
        CheckScreenTimeOut();

        if (_ctrl.HasDead || GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.End || _ctrl.AiComponent.Pause || _ctrl.AiComponent.RotatingBody) return;

        if (!HasNavMesh() && _hasNextPoint)//无寻路导航，直线走过去
        {
            _moveDir = _nextPoint - _ctrl.transform.position;
            _moveDir.y = 0;
            float dis = _moveDir.magnitude;
            _ctrl.MoveComponent.SmartMove(_moveDir.normalized);
            // Finishes when the distance is within the model radius of stopDis, e.g. stopDis 2 and
            // radius 0.5 end the move between 1.5 and 2.5 units away.
            if (Mathf.Abs(dis - _stopDis) < _ctrl.ppData.ModelRadius)
            {
                MoveFinish();
            }
        }
        else if (_index < _path.corners.Length)
        {
            // Uses the character's own height so only the horizontal offset to the corner steers
            // it.
            _moveDir = new Vector3(_path.corners[_index].x, _ctrl.transform.position.y, _path.corners[_index].z) - _ctrl.transform.position;
            float dis = _moveDir.magnitude;
            _ctrl.MoveComponent.SmartMove(_moveDir.normalized);
            Debug.LogErrorFormat("// ToDO : 分离摇杆事件后需要重新实现 _ctrl.JoyStickMoveStart()");
            // The same stop distance is applied to every corner, with the capsule radius as
            // tolerance, before advancing to the next one.
            if (Mathf.Abs(dis - _stopDis) < (_ctrl.CtrlController as CapsuleCollider).radius)
            {
                _index++;
                if (_index == _path.corners.Length)
                {
                    Debug.LogErrorFormat("// ToDO : 分离摇杆事件后需要重新实现 _ctrl.JoyStickMoveEnd()");
                    MoveFinish();
                }
            }
        }

    }
    protected void CheckScreenTimeOut()
    {
        _checkInterval -= Time.deltaTime;
        // Gold missions skip the off-screen check entirely.
        if (_checkInterval <= 0 && !GameModeManager.Instance.CurMission.CurSubMission.IsGoldMission)
        {
            _checkInterval = 1;
            Vector3 pointBottomLeft = Camera.main.WorldToScreenPoint(_ctrl.SelfTrans.position);
            if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, pointBottomLeft))
            {
                // Counts consecutive off-screen checks, roughly seconds, and resets once the
                // character is back inside the canvas.
                _timeOutClock++;
                if (_ctrl.gameObject.layer != (int)Layers.Value.SupperAIPlayer)
                {

                    // Ordinary AIs are moved to a spawn point once after 4 off-screen checks and
                    // killed after 8, e.g. checks 4 to 7 do nothing more after the teleport.
                    if (_timeOutClock >= 4 && !_resetPos)
                    {
                        _resetPos = true;
                        _ctrl.SelfTrans.position = GameModeManager.Instance.CurMission.CurSubMission.GetSpawnPoint();
                    }
                    else if (_timeOutClock >= 8)
                    {
                        _resetPos = false;
                        _timeOutClock = 0;
                        _ctrl.OnDeath("");
                    }
                }
                else
                {
                    // The SupperAIPlayer layer gets a longer limit of 20 checks and is never
                    // teleported.
                    if (_timeOutClock >= 20)
                    {
                        _resetPos = false;
                        _timeOutClock = 0;
                        _ctrl.OnDeath("");
                    }
                }
            }
            else
            {
                _timeOutClock = 0;
            }
        }
    }

    static bool hasCheck = false;
    static bool hasNavMesh = false;

    private bool HasNavMesh()
    {
        if(!hasCheck)
        {
            // A navmesh counts as present when its triangulation has any indices.
            hasNavMesh = NavMesh.CalculateTriangulation().indices.Length > 0;
        }
        return hasNavMesh;
    }
    private void GotoDestionation(Vector3 pos)
    {
        _run = true;

        if(!HasNavMesh()) return;
        Vector3 _currentPosition = _ctrl.transform.position;
        // The path start uses a fixed height of -0.85 rather than the character's height.
        _currentPosition.y = -0.85f;
        // Snaps the target to the nearest navmesh point within 4 units on any area, keeping the
        // raw target if none is found.
        if (NavMesh.SamplePosition(pos, out hit,4, -1))
        {
            pos = hit.position;
        }
        NavMesh.CalculatePath(_currentPosition, pos, -1, _path);

        // With no path, or a path whose ends are under 0.5 units apart, the character is placed at
        // the target and the move ends.
        if (_path.corners.Length == 0 || Vector3.Distance(_path.corners[0], _path.corners[_path.corners.Length-1]) < 0.5f)
        {
            _ctrl.transform.position = pos;
            MoveFinish();
        }
        _index = 0;
    }
    private void MoveFinish()
    {
        _run = false;
        _hasNextPoint = false;
        if (_moveFinish != null)
        {
            _moveFinish();
            _moveFinish = null;
        }
        _ctrl.modelEntity.PlayMove(0);
    }

    public override void Clear()
    {
    }

    public override void SmartMove(Vector3 lookAtV3)
    {
        if (_ctrl.CtrlController == null)
        {
            return;
        }

        if (!_ctrl.CanMove)
        {
            return;
        }


        if (_ctrl.canMoveButRotate)
        {
            if (lookAtV3 != Vector3.zero && lookAtV3 != _lastDirV3)
            {
                _lastDirV3 = lookAtV3;
                // In this mode the input's x and y map to world x and z and are turned by the
                // camera's yaw, and the rotation is recomputed only when the input changes.
                _ctrl.MoveRotation = Quaternion.LookRotation(new Vector3(lookAtV3.x, 0, lookAtV3.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
            }
            // A nonzero dizzy count blocks movement but not turning.
            if (_ctrl.playerStateNum[(int)CharacterBaseCtrl.StateCtrl.isOnDizzy] == 0)
            {
                _ctrl.Move(lookAtV3 * Time.deltaTime * _ctrl.MoveSpeed);
            }
        }
        else
        {
            if (lookAtV3 != Vector3.zero)
            {
                lookAtV3.y = 0;
                _ctrl.MoveRotation = Quaternion.LookRotation(lookAtV3);
            }
            if (!_ctrl.LockRotateWhenMove)
            {
                //朝移动的方向转过去的动作由每帧执行改为由移动的时候执行。 
                _ctrl.SelfRotation = Quaternion.Lerp(_ctrl.SelfTrans.rotation, _ctrl.MoveRotation, 0.3f);
            }
            if (_ctrl.playerStateNum[(int)CharacterBaseCtrl.StateCtrl.isOnDizzy] == 0)
            {
                _ctrl.Move(lookAtV3 * Time.deltaTime * _ctrl.MoveSpeed);
            }
        }
        if (_ctrl.isAttack)
        {
            // Restores normal animator speed when moving after an attack slowed it.
            if (_ctrl.modelEntity.AnimatorSpeed < 1)  //攻击打断之后
            {
                _ctrl.modelEntity.AnimatorSpeed = 1;
            }
        }
    }


    public override void ResetLastDir()
    {
    }
}
}

/*
 * Moves the camera by the target's per-frame displacement rather than snapping to it, then adds a
 * random shake offset that is removed again at the start of the next LateUpdate. AtkShake picks
 * the cast, fire or hit shake from the skill's data and, when a delay is set, schedules it through
 * TimerSystem.
 */
using SkillTrigger;
using UnityEngine;

//战斗镜头：跟随目标，按技能配置震动
public class GameCamera : MonoBehaviour
{
    public enum SkillShakeType
    {
        Cast,
        Fire,
        Hit,
    }

    public const float CameraNearClip = 0.3f;

    public static GameCamera instance;

    public GameObject CamWall;

    private Transform _target;
    private Vector3 _targetPos;
    private float _shakeTime;
    private float _shakePower;
    private Vector3 _shakeOffset;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void SetTarget(Transform target)
    {
        _target = target;
        // Records the start position so the first follow step moves by zero.
        _targetPos = target.position;
    }

    public void ShakeCamera(float power, float duration)
    {
        _shakePower = power;
        // A new shake replaces any shake still running.
        _shakeTime = duration;
    }

    //按技能数据里对应时机的震动配置震动
    public void AtkShake(string skillId, SkillShakeType type)
    {
        RuneSkillData dt = ParseSkillTxt.Instance.GetRuneSkillData(skillId);
        if (dt == null)
        {
            return;
        }
        CamShakeItem item = type == SkillShakeType.Cast ? dt.CastShake : type == SkillShakeType.Fire ? dt.FireShake : dt.HitShake;
        if (item == null)
        {
            return;
        }
        if (item.Delay > 0)
        {
            // The delay is multiplied by 1000 and truncated, e.g. 0.25 gives 250.
            TimerSystem.Inst.AddModeTimer((int)(item.Delay * 1000), () => ShakeCamera(item.Power, item.Duration));
        }
        else
        {
            ShakeCamera(item.Power, item.Duration);
        }
    }

    void LateUpdate()
    {
        // Undoes last frame's shake first, so offsets never accumulate.
        transform.position -= _shakeOffset;
        _shakeOffset = Vector3.zero;
        if (_target != null)
        {
            transform.position += _target.position - _targetPos;
            _targetPos = _target.position;
        }
        if (_shakeTime > 0)
        {
            _shakeTime -= Time.deltaTime;
            _shakeOffset = Random.insideUnitSphere * _shakePower;
            transform.position += _shakeOffset;
        }
    }
}

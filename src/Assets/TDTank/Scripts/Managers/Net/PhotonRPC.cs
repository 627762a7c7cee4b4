/*
 * Receives Photon PUN remote procedure calls and turns each one into a local event on the notifier
 * supplied to Init. The skill handlers rebuild a SkillTarget from the sent position, euler and
 * target fields before broadcasting, while the other handlers forward their arguments unchanged.
 * Every handler does nothing until Init has been called, because each one checks the notifier for
 * null first. The public string constants hold the method names that Photon resolves RPCs by, so
 * each must match its method's name exactly.
 */
using Photon.Pun;
using UnityEngine;

public class PhotonReceive : MonoBehaviour
{
    private EventNotifyBase<ushort> _notify;
    /// <summary>
    /// Call this before any RPC arrives; until then every handler drops its call.
    /// </summary>
    public void Init(EventNotifyBase<ushort> notify)
    {
        _notify = notify;
    }

    #region 坦克技能

    public const string Method_RPC_UseSkill = "RPC_UseSkill";

    [PunRPC]
    public void RPC_UseSkill(string skillId, Vector3 pos, Vector3 euler, string targetId, SkillTargetEnum targetType,
        int skillStep, float pressTime)
    {
        if (_notify != null)
        {
            // RelativeEuler is set to true, so the sent euler counts as an offset; the skill id
            // and step are broadcast with the target as event 102.
            var target = new SkillTarget();
            target.StartPos = pos;
            target.StartEuler = euler;
            target.RelativeEuler = true;
            target.TargetId = targetId;
            target.TargetType = targetType;
            _notify.broadcast<string, SkillTarget, int>(102, skillId, target, skillStep);
        }
    }

    public const string Method_RPC_UseChargeSkill = "RPC_UseChargeSkill";

    [PunRPC]
    public void RPC_UseChargeSkill(Vector3 pos, Vector3 euler, string targetId, SkillTargetEnum targetType,
        float pressTime)
    {
        if (_notify != null)
        {
            // Builds the same target as RPC_UseSkill, but only the target goes out, as event 125,
            // with no skill id or step.
            var target = new SkillTarget();
            target.StartPos = pos;
            target.StartEuler = euler;
            target.RelativeEuler = true;
            target.TargetId = targetId;
            target.TargetType = targetType;
            _notify.broadcast<SkillTarget>(125, target);
        }
    }


    public const string Method_RPC_UseSkillNoConditgion = "RPC_UseSkillNoConditgion";


    [PunRPC]
    public void RPC_UseSkillNoConditgion(string skillId, Vector3 pos, Vector3 euler, string targetId,
        SkillTargetEnum targetType, int skillStep)
    {
        if (_notify != null)
        {
            // Same target as RPC_UseSkill, broadcast under event 118 instead of 102.
            var target = new SkillTarget();
            target.StartPos = pos;
            target.StartEuler = euler;
            target.RelativeEuler = true;
            target.TargetId = targetId;
            target.TargetType = targetType;
            _notify.broadcast<string, SkillTarget, int>(118, skillId, target, skillStep);
        }
    }

    public const string Method_RPC_UsePassiveSkilll = "RPC_UsePassiveSkill";

    [PunRPC]
    public void RPC_UsePassiveSkill(string skillId, Vector3 pos, string targetId)
    {
        if (_notify != null)
        {
            // Only position and target id are filled; euler, target type and RelativeEuler keep
            // their defaults.
            var target = new SkillTarget();
            target.StartPos = pos;
            target.TargetId = targetId;
            _notify.broadcast<string, SkillTarget>(112, skillId, target);
        }
    }

    public const string Method_RPC_StopSkilll = "RPC_StopSkill";

    [PunRPC]
    public void RPC_StopSkill(string skillId)
    {
        if (_notify != null)
        {
            _notify.broadcast<string>(116, skillId);
        }
    }

    #endregion

    #region 技能测试

    public const string Method_RPC_SyncTestSkill = "RPC_SyncTestSkill";

    [PunRPC]
    public void RPC_SyncTestSkill(string[] skillIds)
    {
        if (_notify != null)
        {
            // The array is forwarded as-is, so a null or empty array reaches listeners unchanged.
            _notify.broadcast<string[]>(119, skillIds);
        }
    }

    #endregion

    public const string Method_RPC_ChangeWpon = "RPC_ChangeWpon";

    [PunRPC]
    public void RPC_ChangeWpon(string[] wponId)
    {
        if (_notify != null)
        {
            _notify.broadcast<string[]>(126, wponId);
        }
    }

    public const string Method_RPC_CreateSpeedDownArea = "RPC_CreateSpeedDownArea";


    [PunRPC]
    public void RPC_CreateSpeedDownArea(string name, Vector3 pos)
    {
        if (_notify != null)
        {
            // Name and position are forwarded untouched as event 120.
            _notify.broadcast<string, Vector3>(120, name, pos);
        }
    }

    public const string Method_RPC_AddScoreToPlayer = "RPC_AddScoreToPlayer";


    [PunRPC]
    public void RPC_AddScoreToPlayer(int[] scoreArray)
    {
        if (_notify != null)
        {
            // The score array is forwarded as-is as event 124.
            _notify.broadcast<int[]>(124, scoreArray);
        }
    }
}

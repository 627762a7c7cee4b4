/*
 * Moves the owner toward the effect's target point on each interval tick while holding flag 36,
 * and ends within one unit of it. It snaps onto the point only if a wall lies within one unit
 * behind it. Finish also strips any Invincible buff from the owner.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
   public class BuffHaulToPosition : BuffBase 
   {
       private bool _hasWall = false;
       private Vector3 _targetPos;
       private Vector3 _dir;
       private RaycastHit _hit;

       public override void StartLogic()
       {
           base.StartLogic();
           // Same start rule as BuffHaul: the owner must be able to move or have state 20, or the
           // buff finishes at once.
           if (_owner.CanMove || _owner.playerStateNum[20] > 0)
           {
               _owner.playerStateNum[36] = 1;
               _targetPos = _info.targetPos;
               _targetPos = new Vector3(_targetPos.x, _owner.transform.position.y, _targetPos.z);
           }
           else
           {
               Finish();
           }
       }
       
       public override void IntervalTrigger()
       {
           base.IntervalTrigger();
           if (_targetPos != Vector3.zero && !_owner.HasDead)
           {
               _dir = (_targetPos - _owner.transform.position).normalized;
               _dir.y = 0;
               Vector3 originPos = _owner.transform.position + _dir * _buffValue * Time.deltaTime;

               // The stop radius is a fixed 1 unit, not the step-sized radius that BuffHaul uses.
               if (Vector3.Distance(originPos, _targetPos) < 1f)
               {
                   // Casts from the target back toward the owner on the Wall layer. Without a hit,
                   // the owner stops where it is, short of the target.
                   if (Physics.Raycast(new Ray(_targetPos, -_dir), out _hit, 1,
                       1 << LayerMask.NameToLayer("Wall")))
                   {
                       _owner.transform.position = _targetPos;
                       Finish();
                   }
                   else
                   {
                       Finish();
                   }
               }
               else
               {
                   _owner.transform.position = originPos;
               }
           }
       }

       public override void Finish()
       {
           // Invincible is removed before base.Finish, whether the haul reached the target,
           // stopped short or never started.
           _owner.BuffManager.RemoveBuffByType(SkillEffectType.Invincible);
           if (_owner.playerStateNum[36] > 0)
           {
               _owner.playerStateNum[36] = 0;
           }

           base.Finish();
       }
   } 
   
}

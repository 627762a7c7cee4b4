/*
 * Hit-count budgets for projectiles: _count is the number of hits left, with -1 meaning unlimited.
 * HitParamCross adds nothing, and HitParamReflect overrides HitEvent, the hook called on each
 * counted hit.
 */
using UnityEngine;

namespace SkillTrigger.HitParam
{
    /// <summary>
    /// 反射子弹参数
    /// </summary>
    public class HitParamBase
    {
        protected int _count;
        protected GameObject _fx;

        public HitParamBase(GameObject fx, int count)
        {
            _count = count;
            _fx = fx;
        }

        /// <summary>
        /// Returns whether the projectile may continue. With a count of 2, the first call leaves 1
        /// and returns true, the second leaves 0 and returns false, and later calls return false. A
        /// count of -1 returns true without calling HitEvent, and 0 or any other negative value
        /// returns false.
        /// </summary>
        public bool GetHitResult()
        {
            if (_count > 0)
            {
                _count--;
                HitEvent();

                if (_count <= 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (_count == -1)
            {
                return true;
            }

            return false;
        }

        protected virtual void HitEvent()
        {
        }
    }

    public class HitParamCross : HitParamBase
    {
        public HitParamCross(GameObject fx, int count) : base(fx, count)
        {
        }
    }

    public class HitParamReflect : HitParamBase
    {
        public HitParamReflect(GameObject fx, int count) : base(fx, count)
        {
        }

        protected override void HitEvent()
        {
        }
    }
}

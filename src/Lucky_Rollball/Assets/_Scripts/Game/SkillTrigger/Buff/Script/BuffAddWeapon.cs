/*
 * Two buffs that add or remove orbiting weapon items on the owner's normal skill component and
 * widen one ring's radius. The first acts on the outer ring, the second on the inner ring. On
 * start, the buff value truncated to an int is the number of items to add (a negative number
 * removes items), and the radius bonus is a fixed step times the value. Each new stack repeats
 * this and grows the addition registered in TotalAddition by one step. The casts to
 * SkillComponent_Normal throw if the owner's skill component is of another type.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 增加武器一
    public class BuffAddWeapon_1 : BuffPropertyBase
    {
        /// <summary>
        /// Outer-ring radius bonus per unit of buff value; a value of 2 gives 0.1.
        /// </summary>
        protected float _addRadius = 0.05f;
        /// <summary>
        /// Running total of items this buff has added over all stacks; it is negative after
        /// removals.
        /// </summary>
        protected int _addKnifeCount = 0;

        public override void StartLogic()
        {
            // _addition is the running total registered for the buff, and _additionOnce is the
            // per-stack step added to it on each refresh.
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.KnifeRadius_1 = _addRadius * _buffValue;
            _additionOnce.KnifeRadius_1 = _addRadius * _buffValue;

            // The cast truncates toward zero, so 1.9 adds one item and -1.5 removes one.
            int count = (int) _buffValue;
            _addKnifeCount = count;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    ((SkillComponent_Normal) _owner.SkillComponent).Around_Outside.AddSkillBase();
                }
            }
            else
            {
                // A negative count loops |count| times removing items; a count of 0 does nothing
                // in either branch.
                for (int i = 0; i > count; i--)
                {
                    ((SkillComponent_Normal) _owner.SkillComponent).Around_Outside.RemoveSkillBase();
                }
            }

            base.StartLogic();
        }

        public override void RefreshSuperposition()
        {
            // Past the stack cap, only the timer restarts; items and radius stay as they are.
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                _additionOnce.KnifeRadius_1 = _addRadius * _buffValue;

                _curSuperpositionCount++;
                // Removed without recalculating so that the AddProperty below recomputes the total
                // once with the larger addition.
                _owner.TotalAddition.RemoveProperty(_addition, false);
                // With step 0.05 and value 2, the radius bonus is 0.1 after the first stack and
                // 0.2 after the second, with two more items each time.
                _addition += _additionOnce;

                int count = (int) _buffValue;
                _addKnifeCount += count;

                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        ((SkillComponent_Normal) _owner.SkillComponent).Around_Outside.AddSkillBase();
                    }
                }
                else
                {
                    for (int i = 0; i > count; i--)
                    {
                        ((SkillComponent_Normal)_owner.SkillComponent).Around_Outside.RemoveSkillBase();
                    }
                }

                _owner.TotalAddition.AddProperty(_addition);
            }

            RefreshTime();
        }

        /// <summary>
        /// Adds _addKnifeCount items again without touching the radius; when the total is negative
        /// or zero the loop does not run.
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < _addKnifeCount; i++)
            {
                ((SkillComponent_Normal) _owner.SkillComponent).Around_Outside.AddSkillBase();
            }
        }

        public override void Finish()
        {
            base.Finish();
        }
    }

    // 增加武器二
    public class BuffAddWeapon_2 : BuffPropertyBase
    {
        /// <summary>
        /// Inner-ring step of 0.03 per unit of buff value.
        /// </summary>
        protected float _addRadius = 0.03f;
        protected int _addKnifeCount = 0;

        /// <summary>
        /// Same setup as BuffAddWeapon_1.StartLogic, but on Around_Inside and KnifeRadius_2.
        /// </summary>
        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.KnifeRadius_2 = _addRadius * _buffValue;
            _additionOnce.KnifeRadius_2 = _addRadius * _buffValue;

            int count = (int) _buffValue;
            _addKnifeCount = count;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    ((SkillComponent_Normal) _owner.SkillComponent).Around_Inside.AddSkillBase();
                }
            }
            else
            {
                for (int i = 0; i > count; i--)
                {
                    ((SkillComponent_Normal) _owner.SkillComponent).Around_Inside.RemoveSkillBase();
                }
            }

            base.StartLogic();
        }

        public override void RefreshSuperposition()

        {
            // Each stack below the cap adds one more KnifeRadius_2 step and count more inner
            // items, swapped into TotalAddition with a single recalculation.
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                _additionOnce.KnifeRadius_2 = _addRadius * _buffValue;

                _curSuperpositionCount++;
                _owner.TotalAddition.RemoveProperty(_addition, false);
                _addition += _additionOnce;

                int count = (int) _buffValue;
                _addKnifeCount += count;

                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        ((SkillComponent_Normal) _owner.SkillComponent).Around_Inside.AddSkillBase();
                    }
                }
                else
                {
                    for (int i = 0; i > count; i--)
                    {
                        ((SkillComponent_Normal)_owner.SkillComponent).Around_Inside.RemoveSkillBase();
                    }
                }

                _owner.TotalAddition.AddProperty(_addition);
            }

            RefreshTime();
        }

        /// <summary>
        /// Adds the counted inner items again; the radius is left unchanged.
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < _addKnifeCount; i++)
            {
                ((SkillComponent_Normal) _owner.SkillComponent).Around_Inside.AddSkillBase();
            }
        }

        public override void Finish()
        {
            base.Finish();
        }
    }
}

/*
 * Runs a timed effect that is attached to a character. Init binds the owner, the attacker (looked
 * up by the effect's shooter id) and the effect data, and it does so only once. StartLogic sets
 * one stack, sets the end time and spawns the pooled effect object. UpdateLogic is called every
 * frame: it adds up time to fire IntervalTrigger every effectInterval seconds, and it calls Finish
 * once Time.time reaches the end time. An effectInterval or effectTime of -1 turns off the tick or
 * the expiry. RefreshSuperposition adds a stack up to SuperpositionMax, scales _buffValue and
 * restarts the timer. Finish releases the effect object, marks the buff over and asks the owner's
 * BuffManager to remove it.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffBase
    {
        protected string _id;

        protected bool _hasInit = false;
        /// <summary>
        /// Set by Finish so that UpdateLogic stops ticking and cannot finish a buff that has
        /// already ended.
        /// </summary>
        protected bool _isOver = false;

        protected CharacterBaseCtrl _atker;
        protected CharacterBaseCtrl _owner;
        protected GameObject _fx;

        /// <summary>
        /// Absolute game time (Time.time) at which the buff expires; RefreshTime sets it.
        /// </summary>
        protected float _endTime;
        /// <summary>
        /// Seconds counted toward the next IntervalTrigger; the remainder is kept after each tick.
        /// </summary>
        protected float _intervalTime;

        protected int _curSuperpositionCount; // 当前buff效果一共叠加了多少层
        /// <summary>
        /// Starts as effectValue and becomes effectValue times the stack count in
        /// RefreshSuperposition.
        /// </summary>
        protected float _buffValue;

        protected SkillEffect _info;
        public string Id => _id;

        public int CurSuperpositionCount => _curSuperpositionCount;
        public virtual bool IgnoreSuperposition => false;
        public SkillEffect Info => _info;

        protected float _fxBaseScale = 1;

        public void Init(CharacterBaseCtrl ctrl, string id, SkillEffect info)
        {
            // A second Init call keeps the first owner, attacker and data.
            if (_hasInit)
            {
                return;
            }

            // The attacker is resolved from the effect's shooter id and is kept apart from the
            // owner passed in.
            _atker = RoomDataManager.instance.GetPlayerCtrl(info.shoterID);
            _owner = ctrl;
            _id = id;

            _info = info;
            _hasInit = true;

            _buffValue = _info.effectValue;
            _fxBaseScale = 1;
        }

        public virtual void StartLogic()
        {
            // An override that skips base must set the stack count, end time and effect object
            // itself, as BuffBloodRage does.
            _curSuperpositionCount = 1;
            RefreshTime();
            FxInit();
        }

        public void UpdateLogic()
        {
            if (_isOver)
            {
                return;
            }

            // Subtracting keeps the overshoot instead of dropping it. With interval 0.5 and a
            // frame ending at 0.52, the next tick counts from 0.02. At most one tick fires per
            // frame, even after a long frame.
            _intervalTime += Time.deltaTime;
            if (Info.effectInterval != -1)
            {
                if (_intervalTime >= Info.effectInterval)
                {
                    _intervalTime -= Info.effectInterval;
                    IntervalTrigger();
                }
            }

            // With effectTime -1 the buff lasts until Finish or Interrupt is called directly.
            if (_info.effectTime != -1)
            {
                if (Time.time >= _endTime)
                {
                    Finish();
                }
            }
        }

        protected virtual void FxInit()
        {
            _fx = GamePool.instance.GetGO(Info.FxName, true);
            if (_fx != null)
            {
                // The body attachment point picks the parent. The effect sits at the owner's
                // horizontal position and the anchor's height, except Foot, which uses a fixed
                // height of 0.2 under the surround anchor.
                switch (_info.BipType)
                {
                    case BodyBips.BodyEffectRoot:
                        _fx.transform.SetParent(_owner.TranFx);
                        _fx.transform.position = new Vector3(_owner.transform.position.x, _owner.TranFx.position.y,
                            _owner.transform.position.z);
                        break;
                    case BodyBips.BodySurroundRoot:
                        _fx.transform.SetParent(_owner.TranSurroundFxStay);
                        _fx.transform.position =
                            new Vector3(_owner.transform.position.x, _owner.TranSurroundFxStay.position.y,
                                _owner.transform.position.z);
                        break;
                    case BodyBips.Foot:
                        _fx.transform.SetParent(_owner.TranSurroundFxStay);
                        _fx.transform.position = new Vector3(_owner.transform.position.x, 0.2f,
                            _owner.transform.position.z);
                        break;
                    default:
                        _fx.transform.SetParent(_owner.TranFx);
                        _fx.transform.position = new Vector3(_owner.transform.position.x, _owner.TranFx.position.y,
                            _owner.transform.position.z);
                        break;
                }

                // Reset after parenting so that the effect takes the anchor's scale and
                // orientation.
                _fx.transform.localScale = Vector3.one;
                _fx.transform.localRotation = Quaternion.identity;
            }
        }

        protected virtual void FxOver()
        {
            if (_fx != null)
            {
                FxDuration fd = _fx.GetComponent<FxDuration>();
                // The object goes back to the pool only when it has no FxDuration or its
                // DestroyTime is not positive; otherwise this method leaves it alone.
                if (fd == null || fd.DestroyTime <= 0)
                    GamePool.instance.RecycleGO(_fx.name, _fx.transform);
            }
        }

        public virtual void RefreshSuperposition()
        {
            // At the cap, the count and value stay the same but the timer still restarts. Example:
            // effectValue 5 with max 3 gives values 5, 10, 15, and then 15 on every later refresh.
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                ++_curSuperpositionCount;
                _buffValue = _info.effectValue * _curSuperpositionCount;
            }

            RefreshTime();
        }

        protected void RefreshTime()
        {
            // With effectTime -1 this end time is never read, because UpdateLogic skips the expiry
            // check.
            _endTime = Time.time + Info.effectTime;
        }

        public virtual void IntervalTrigger()
        {
        }

        public virtual void Interrupt()
        {
            Finish();
        }

        public virtual void Finish()
        {
            FxOver();
            _isOver = true;
            // Subclasses that override Finish do their own cleanup before or after this removal.
            _owner.BuffManager.RemoveBuff(this);
        }
    }
}

/*
 * Draws a chain effect that hops from a start character to further targets one link at a time, up
 * to a hit count. Start collects the characters already in the sub-skill's hit history as an
 * exclusion list and creates the first ChainItem at the caster or at the skill target.
 * SelectTarget then asks SkillTools for a target of the skill's target type within _dis of the
 * link's start. On each Action frame every ChainItem stretches its chain toward its target over
 * _flyTime. When a link arrives it counts a hit, spawns a hit effect and broadcasts ReceiveHit for
 * that target. While hits remain, it appends a new link that starts from that target. End waits
 * 500 ms before recycling the effects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_FxConnectTarget : SkillTriggerBase
    {
        public string _fxHeadStr;
        public string _fxChainStr;
        /// <summary>
        /// Seconds each link takes to stretch from its start to its target. This is also the delay
        /// before that link counts as a hit.
        /// </summary>
        public float _flyTime = 0.4f;
        /// <summary>
        /// Characters handed to the target lookup as the list to leave out. It is filled from the
        /// hit history in Start and grows with the start character of each new link.
        /// </summary>
        public List<CharacterBaseCtrl> _playerArr;
        /// <summary>
        /// Remaining links, shared by all ChainItems. Each link decrements it once when it arrives,
        /// and a new link is made only while it stays above zero, so a value of 3 gives at most
        /// three links.
        /// </summary>
        public int _hitCount;
        public bool _startBySelf;
        public float _dis;
        protected List<ChainItem> _chainList;
        protected string _fxHitStr;
        protected BodyBips _body;

        public SkillTrigger_FxConnectTarget(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition, float flyTime, int hitCount, string fxHead, string fxChain, string fxHit, bool startBySelf, float dis, BodyBips body = BodyBips.BodyEffectRoot)
            : base(index, subSkillBase, condition)
        {
            _flyTime = flyTime;
            _fxHeadStr = fxHead;
            _fxChainStr = fxChain;
            _hitCount = hitCount;
            _startBySelf = startBySelf;
            _dis = dis;
            _fxHitStr = fxHit;
            _body = body;
        }

        /// <summary>
        /// Fills in a link's target, chain effect and end point. When no target is found, it ends
        /// the whole skill through EndSkill and leaves the link without a chain effect.
        /// </summary>
        protected virtual void SelectTarget(ChainItem chainItem)
        {
            chainItem._target = SkillTools.GetSkillTarget_RemoveSomedies(chainItem._chainStart.SelfTrans.position, _subSkill.Ctrl, _subSkill.SkillTarget.TargetType, _playerArr.ToArray(), _dis);
            if (chainItem._target != null)
            {
                // The chain effect is taken from the pool only once a target exists, so Update can
                // use _fxChain whenever _target is set.
                chainItem._fxChain = GamePool.instance.GetGO(_fxChainStr, true, GamePool.PoolType.Effect);
                chainItem._chainStartEnd = chainItem._target.TranFx.position;
            }
            else
            {
                _subSkill.Notify.broadcast((ushort)SkillCollider.ColliderMsgId.EndSkill, false);
                return;
            }
        }

        #region 状态
        /// <summary>
        /// Must run before Action, because it creates _playerArr and _chainList, which Action and
        /// the links depend on.
        /// </summary>
        public override void Start()
        {
            base.Start();

            _playerArr = new List<CharacterBaseCtrl>();
            _chainList = new List<ChainItem>();

            // Every character the sub-skill has already hit is excluded from the first pick.
            foreach (string playerId in _subSkill.HitHistory.Keys)
            {
                _playerArr.Add(RoomDataManager.instance.GetPlayerCtrl(playerId));
            }

            ChainItem item = new ChainItem();
            // The first link starts on the caster when _startBySelf is set, otherwise on the
            // character named by the skill target id. If that lookup returns null, the skill ends
            // and no link is added.
            if (_startBySelf)
            {
                item._chainStart = _subSkill.Ctrl;
            }
            else
            {
                item._chainStart = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
            }
            if (item._chainStart == null)
            {
                _subSkill.Notify.broadcast((ushort)SkillCollider.ColliderMsgId.EndSkill, false);
                return;
            }

            _chainList.Add(item);

            SelectTarget(item);

        }
        public override void Action()
        {
            base.Action();
            // Count is read again on each pass, so a link appended by a hit during this loop is
            // also updated in the same frame.
            for (int i = 0; i < _chainList.Count; ++i)
            {
                _chainList[i].Update(this);
            }
        }
        /// <summary>
        /// The mode timer delays base.End and the effect cleanup by 500 ms.
        /// </summary>
        public override void End()
        {

            TimerSystem.Inst.AddModeTimer(500, () =>
            {
                base.End();
                for (int i = 0; i < _chainList.Count; ++i)
                {
                    _chainList[i].Clear();
                }
                _chainList.Clear();
            }, true);
        }
        #endregion

        /// <summary>
        /// One link of the chain. It tracks its start and target characters, their current
        /// positions, the pooled effects it holds and its own elapsed time.
        /// </summary>
        public class ChainItem
        {
            public GameObject _fxHead;
            public GameObject _fxChain;
            public GameObject _fxHit;
            public CharacterBaseCtrl _chainStart;
            public CharacterBaseCtrl _target;
            public Vector3 _chainStartPos;
            public Vector3 _chainStartEnd;
            protected float _curTime;

            protected bool _hasHit;
            protected bool _hasFinish;

            public ChainItem()
            {
                _curTime = 0;
                _hasHit = false;
                _hasFinish = false;
            }

            public virtual void Update(SkillTrigger_FxConnectTarget trigger)
            {
                _curTime += Time.deltaTime;
                //更新链起始位置
                if (_chainStart != null && !_chainStart.HasDead)
                {
                    // Once the start character dies this position stops updating, so the link
                    // stays anchored at its last known point. The end point below behaves the same
                    // way for a dead target.
                    _chainStartPos = _chainStart.modelEntity.Transform_FXParent.position;
                }
                //更新链接目标
                if (_target != null)
                {
                    if (!_target.HasDead)
                    {
                        _chainStartEnd = _target.TranFx.position;
                    }

                    //处理位置

                    _fxChain.transform.LookAt(new Vector3(_chainStartEnd.x, _fxChain.transform.position.y, _chainStartEnd.z));
                    if (_fxHead != null)
                    {
                        _fxHead.transform.position = _chainStartPos;
                    }
                    _fxChain.transform.position = _chainStartPos;

                    // Length is measured on the ground plane only, matching the level LookAt
                    // above, which keeps the chain at its own height so it turns only around the
                    // vertical axis.
                    Vector3 vDis = _chainStartPos - _chainStartEnd;
                    vDis.y = 0;
                    float dis = Vector3.Magnitude(vDis);
                    if (false == _hasHit)
                    {
                        // While the link is flying, Mathf.Lerp clamps the time ratio to 0..1, so
                        // the z scale grows from 1 to the full distance. For example, with
                        // _flyTime 0.4, _curTime 0.2 and dis 6 the scale is 3.5.
                        _fxChain.transform.localScale = new Vector3(1, 1, Mathf.Lerp(1, dis, _curTime / trigger._flyTime));
                    }
                    else
                    {
                        // After the hit, the chain keeps matching the distance as the characters
                        // move.
                        _fxChain.transform.localScale = new Vector3(1, 1, dis);
                    }
                    //处理碰撞
                    if (false == _hasHit)
                    {
                        // Arrival is based on time, not distance: the link hits once _flyTime has
                        // passed, wherever the target is.
                        if (_curTime >= trigger._flyTime)
                        {
                            _hasHit = true;
                            trigger._hitCount--;

                            // A link whose target is the caster shows no hit effect and never
                            // extends the chain, but it still counts a hit and broadcasts
                            // ReceiveHit.
                            if (_target != trigger.SubSkill.Ctrl)
                            {
                                _fxHit = GamePool.instance.GetGO(trigger._fxHitStr, true, GamePool.PoolType.Effect);
                                if (_fxHit != null)
                                {
                                    // Chooses the anchor from _body. Any value other than the
                                    // three named falls back to TranFx, the same as
                                    // BodyEffectRoot.
                                    if (trigger._body == BodyBips.BodyEffectRoot)
                                    {
                                        _fxHit.transform.parent = _target.TranFx;
                                    }
                                    else if (trigger._body == BodyBips.BodySurroundRoot)
                                    {
                                        _fxHit.transform.parent = _target.TranSurroundFxStay;
                                    }
                                    else if (trigger._body == BodyBips.Head)
                                    {
                                        _fxHit.transform.parent = _target.modelEntity.Transform_HpBar;
                                    }
                                    else
                                    {
                                        _fxHit.transform.parent = _target.TranFx;
                                    }
                                    _fxHit.transform.localPosition = Vector3.zero;
                                    _fxHit.transform.localScale = Vector3.one;
                                }

                                //继续连接处理
                                if (trigger._hitCount > 0)
                                {
                                    // The new link starts at this target and at its current end
                                    // point. The target joins the exclusion list before
                                    // SelectTarget runs, so the next lookup receives it among the
                                    // excluded characters.
                                    ChainItem item = new ChainItem();
                                    item._chainStart = _target;
                                    item._chainStartPos = _chainStartEnd;
                                    trigger._chainList.Add(item);

                                    trigger._playerArr.Add(item._chainStart);
                                    trigger.SelectTarget(item);
                                }
                            }

                            _hasFinish = true;
                            // Sends ReceiveHit with the target's collider and position as if the
                            // target had collided with the skill, which lets handlers such as
                            // SkillTrigger_Hit apply damage and buffs. After this, _hasHit keeps
                            // the link out of the hit branch on later frames.
                            trigger.SubSkill.Notify.broadcast((ushort)SkillCollider.ColliderMsgId.ReceiveHit, _target.GetComponent<Collider>(), _target.transform.position, SkillCollider.OnTriggerType.Enter);
                            return;
                        }
                    }
                }
                else
                {
                    // A link without a target asks to end the skill on every frame it is updated.
                    trigger.SubSkill.Notify.broadcast((ushort)SkillCollider.ColliderMsgId.EndSkill, false);
                }
            }

            /// <summary>
            /// Returns the link's pooled effects to the pool. Effects whose FxDuration has a
            /// nonzero DestroyTime are not recycled here.
            /// </summary>
            public void Clear()
            {
                if (_fxHead != null)
                {
                    GamePool.instance.RecycleGO(_fxHead.name, _fxHead.transform);
                }
                if (_fxChain != null)
                {
                    FxDuration durCom = _fxChain.GetComponent<FxDuration>();
                    if (durCom == null || durCom.DestroyTime == 0)
                    {
                        GamePool.instance.RecycleGO(_fxChain.name, _fxChain.transform);
                    }
                }
                if (_fxHit != null)
                {
                    FxDuration durCom = _fxHit.GetComponent<FxDuration>();
                    if (durCom == null || durCom.DestroyTime == 0)
                    {
                        GamePool.instance.RecycleGO(_fxHit.name, _fxHit.transform);
                    }
                }
            }
        }
    }
}

/*
 * Per-character AI scheduler that keeps a priority-sorted list of AIBase entries and runs at most
 * one at a time. While the character is dead or paused, OnUpdate ends the current AI. Otherwise
 * ChooseAI runs on an interval that shrinks as AiLevel rises. It walks the list from highest
 * priority and switches to the first entry that outranks the running one, passes its conditions
 * and wins its probability roll. The running AI is then ticked; when it finishes, it is reset and
 * the next choice is allowed at once. Pause follows the game mode state through a notification
 * that Init registers and Clear releases.
 */
using System.Collections.Generic;

namespace AI
{
    public class AIComponent : IComponent
    {
        /// <summary>
        /// When true, no new AI is chosen, but the current one is still ticked.
        /// </summary>
        public bool RotatingBody;
        protected float _chooseAINextTime;
        public int ReceiveGuideMsg;

        public AIBase CurAI
        {
            get
            {
                return _curAI;
            }
        }
        public bool Pause
        {
            get
            {
                return _pause;
            }

            set
            {
                _pause = value;
            }
        }
        public CharacterBaseCtrl Ctrl
        {
            get
            {
                return _ctrl;
            }
        }
        protected CharacterBaseCtrl _ctrl;
        protected float _chooseAIInterval = 1.0f;
        protected List<AIBase> _aiList = new List<AIBase>();
        /// <summary>
        /// Priority of the running AI; 0 when there is none, so any entry with a positive priority
        /// can be chosen.
        /// </summary>
        protected int _priority;
        protected AIBase _curAI;
        protected bool _pause;

        public virtual void Init(CharacterBaseCtrl ctrl, string actions)
        {
            _ctrl = ctrl;
            // For example, AiLevel 2 gives 3.5 - 1.2 = 2.3 s, and AiLevel 5 gives 0.5 s; from
            // level 6 the interval is negative, so a choice can happen every frame.
            _chooseAIInterval = 3.5f - ctrl.AiLevel * 0.6f;
            _pause = true;
            if (GameDataManager.GuideLevel < 2)
            {
                _pause = false;
            }
            else
            {
                _pause = true;
            }

            // This assignment decides _pause after Init: the AI runs only if the mode is already
            // at MissionStart.
            if (GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.MissionStart)
            {
                _pause = false;
            }
            else
            {
                _pause = true;
            }
            // Clear must release this same handler, or the notifier keeps a reference to this
            // component.
            _ctrl.Notify.add<GameModeBase.ModeState>((ushort)GameModeBase.ModeState1ChangeEvent.GameObjectCreateSuccess, GameModeStateChange);
        }

        protected void GameModeStateChange(GameModeBase.ModeState modeState)
        {
            if (modeState == GameModeBase.ModeState.MissionStart)
            {
                _pause = false;
            }
            else
            {
                _pause = true;
            }
        }

        protected void InitAIData(int[] aiList)
        {
            int count = aiList.Length;
            for (int i = 0; i < count; i++)
            {
                // Ids with no table entry are logged and skipped; the list is sorted afterwards.
                AIActionData dt = BaseRefDataSingleton<RefAIActionList, AIActionData>.Instance.Get(aiList[i]);
                if (dt == null)
                {
                    UnityEngine.Debug.LogError("ai id = " + aiList[i] + ",没有对应 AI");
                    continue;
                }
                AIBase temp = new AIBase();
                temp.Init(this, dt);
                _aiList.Add(temp);
            }
            Sort();
        }

        protected virtual void AddSkillAI()
        {
        }

        protected void Sort()
        {
            // Sorts highest priority first; List.Sort is not stable, so entries with equal
            // priority can come in any order.
            _aiList.Sort(delegate(AIBase x, AIBase y)
            {
                return y.Data.Priority.CompareTo(x.Data.Priority);
            });
        }

        protected virtual void ChooseAI()
        {
            if (UnityEngine.Time.time >= _chooseAINextTime)
            {
                int count = _aiList.Count;
                for (int i = 0; i < count; i++)
                {
                    AIBase temp = _aiList[i];

                    // Only an entry with strictly higher priority than the running AI is
                    // considered.
                    if (_priority < temp.Data.Priority)
                    {
                        // Gives a roll of 1 to 100, so a Probability of 80 passes on 80 of the 100
                        // values.
                        int randomRate = UnityEngine.Random.Range(0, 100) + 1;
                        if (temp != null && temp.CheckCondition() && temp.Data.Probability >= randomRate)
                        {
                            if (_curAI != null)
                            {
                                // If the running AI is active and this candidate cannot interrupt
                                // it, the whole search stops, and lower entries are not tried.
                                if (!_curAI.Holding() && !temp.CanInterruptOtherAI(_curAI))
                                {
                                    break;
                                }
                            }

                            if (_curAI != null)
                            {
                                _curAI.Reset();
                            }
                            _curAI = temp;
                            _priority = _curAI.Data.Priority;
                            _chooseAINextTime = UnityEngine.Time.time + _chooseAIInterval;
                            _curAI.StartAI();

                            break;
                        }
                    }
                }
            }
        }

        public virtual void OnUpdate()
        {
            if (_ctrl.TestAI)
            {
                return;
            }
            if (_ctrl.HasDead || _pause)
            {
                if (_curAI != null)
                {
                    _curAI.Destroy();
                    _priority = 0;
                    _curAI = null;
                }
                return;
            }

            if (!RotatingBody)
            {
                ChooseAI();
            }

            if (_curAI != null)
            {
                _curAI.Action();
                if (_curAI.State == AiLogicState.Finished)
                {
                    _curAI.Reset();
                    _chooseAINextTime = UnityEngine.Time.time;
                    _priority = 0;
                }
            }
        }

        public void Clear()
        {
            _ctrl.Notify.release<GameModeBase.ModeState>((ushort)GameModeBase.ModeState1ChangeEvent.GameObjectCreateSuccess, GameModeStateChange);
        }

        public virtual void Reset()
        {
            _curAI.Reset();
        }
    }
}

/*
 * Scene-wide trigger scheduler reached through the static Instance set in Awake. Triggers
 * registered with AddTrigger are ticked every frame in Update and removed once OnUpdate reports
 * End. RemoveTrigger and RemoveAll take them out directly. A separate dictionary lets triggers
 * store and fetch one arbitrary value under their trigger id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerManager : MonoBehaviour
    {
        private static SkillTriggerManager _instance;

        public static SkillTriggerManager Instance
        {
            get { return _instance; }
        }

        private List<SkillTriggerBase> _list;

        private List<SkillTriggerBase> _removeList;

        private float _curTime;

        private float _runTime = 1 / 60f;

        private void Awake()
        {
            // The last instance to wake wins. OnDestroy clears it, so Instance is null before
            // Awake and after destruction.
            _instance = this;
            _list = new List<SkillTriggerBase>();
            _removeList = new List<SkillTriggerBase>();
        }

        private void OnDestroy()
        {
            _instance = null;
        }


        void Update()
        {

            // The count is taken before looping, so triggers appended during this pass are not
            // ticked until the next frame.
            int length = _list.Count;
            for (int i = 0; i < length; i++)
            {
                if (_list[i].OnUpdate() == TriggerState.End)
                {
                    // Finished triggers are collected and removed after the loop, so the list is
                    // not changed mid-iteration.
                    _removeList.Add(_list[i]);
                }
            }

            length = _removeList.Count;

            if (length > 0)
            {
                for (int i = length - 1; i >= 0; i--)
                {
                    _list.Remove(_removeList[i]);
                }

                _removeList.Clear();
            }
        }
        /// <summary>
        /// Created lazily on the first write, keyed by trigger id, and not cleared by RemoveTrigger
        /// or RemoveAll.
        /// </summary>
        Dictionary<string, object> triggerData;
        public void SetTriggerData(string _triggerId, object value)
        {
            if (triggerData == null)
                triggerData = new Dictionary<string, object>();

            triggerData[_triggerId] = value;
        }
        /// <summary>
        /// Returns default(T) when nothing is stored; a stored value of another type throws
        /// InvalidCastException on the cast.
        /// </summary>
        public T GetTriggerData<T>( string _triggerId)
        {
            if (triggerData == null)
                return default(T);

            if (!triggerData.ContainsKey(_triggerId))
                return default(T);
            return (T)triggerData[_triggerId];
        }
        public void AddTrigger(SkillTriggerBase trigger)
        {
            if (!_list.Contains(trigger))
            {
                _list.Add(trigger);
                // Ticked once right away, so a trigger whose condition already holds starts and
                // acts when it is added.
                trigger.OnUpdate();
            }
            else
            {
                Debug.LogError("已经存在的触发器, 施法者 = " + trigger.SubSkill.Ctrl + ",技能 = " + trigger.SubSkill.SubSkillId );
            }
        }

        public SkillTriggerBase GetTrigger(string triggerId)
        {
            int length = _list.Count;
            for (int i = 0; i < length; i++)
            {
                if (_list[i].TriggerId.Equals(triggerId))
                {
                    return _list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Removes only the first trigger with that id and does not call End on it, unlike
        /// RemoveAll.
        /// </summary>
        public void RemoveTrigger(string triggerId)
        {
            int length = _list.Count;
            int i = -1;

            for (int a = 0; a < length; a++)
            {
                if (_list[a].TriggerId.Equals(triggerId))
                {
                    i = a;
                    break;
                }
            }
            if (i >= 0)
                _list.RemoveAt(i);
        }

        /// <summary>
        /// Calls End on every trigger before clearing, so each one runs its own cleanup first.
        /// </summary>
        public void RemoveAll()
        {
            int length = _list.Count - 1;
            for (int i = length; i >= 0; i--)
            {
                _list[i].End();
            }
            _list.Clear();
        }
    }
}

/*
 * Player-side AI scheduler that can also build skill AIs on its own. Init fills the list from a
 * '|'-separated id string. When the character's AutoSkillAI flag is set, it adds one UseSkill AI
 * per active skill, then sorts by priority. With AutoSkillAI on, OnUpdate skips the one-at-a-time
 * scheduler and ticks every entry whose conditions pass; otherwise it works like the base
 * scheduler. It also pauses whenever the mode is not at MissionStart, whatever _pause holds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    public class AIComponent_Player : AIComponent
    {
        public override void Init(CharacterBaseCtrl ctrl, string actions)
        {
            // Clearing first keeps a repeated Init from adding duplicate entries.
            _aiList.Clear();
            _ctrl = ctrl;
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

            // A null or empty string adds no table entries; only skill AIs are then possible.
            if (!string.IsNullOrEmpty(actions))
                InitAIData(ValueParseTool.ToInts(actions, '|'));
            AddSkillAI();
            Sort();

            if (GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.MissionStart)
            {
                _pause = false;
            }
            else
            {
                _pause = true;
            }
            _ctrl.Notify.add<GameModeBase.ModeState>((ushort)GameModeBase.ModeState1ChangeEvent.GameObjectCreateSuccess, GameModeStateChange);
        }

        protected override void AddSkillAI()
        {
            if (!_ctrl.ppData.AutoSkillAI)
                return;

            for (int i = 0, count = _ctrl.SkillComponent.ActiveSkills.Count; i < count; i++)
            {
                // The character type is checked for each skill; only these five types get skill
                // AIs.
                if (_ctrl.characterType == CharacterType.Player || _ctrl.characterType == CharacterType.Call
                    || _ctrl.characterType == CharacterType.DivisionBoss || _ctrl.characterType == CharacterType.Ghost
                    || _ctrl.characterType == CharacterType.Boss)
                {
                    SkillEntity skill = _ctrl.SkillComponent.ActiveSkills[i];
                    // 由于不知道AI为什么存在会炸，先去掉鸭爪光波AI
                    if (!skill.RuneskillData.SkillId.Equals("20000052"))
                        AddSkill(skill);
                }
            }
        }

        public void AddSkill(SkillEntityBase entity)
        {
            // Builds the AI data in code rather than from the table: priority 100, probability 80,
            // and a SkillCD condition on this skill id. The second condition depends on whether
            // the character is a robot. InterruptActionType 0 lets it interrupt only AIs whose
            // action type is 0.
            AIActionData dt = new AIActionData();
            dt.Name = entity.RuneskillData.SkillId.ToString();
            dt.Priority = 100;
            dt.Conditional1 = (int)Condition.SkillCD;
            dt.Con1Param = entity.RuneskillData.SkillId + "|0";
            if (Ctrl.isRobot)
            {
                dt.Conditional2 = (int)Condition.RobotCanAttack;
                dt.Con2Param = "0";
            }
            else
            {
                dt.Conditional2 = (int)Condition.OtherDistance;
                dt.Con2Param = "50|1";
            }
            dt.Probability = 80;
            dt.ActionType = (int)AIActionType.UseSkill;
            dt.ActionParam1 = entity.RuneskillData.SkillId.ToString();
            dt.InterruptActionType = 0;
            AIBase temp = new AIBase();
            temp.Init(this, dt);
            _aiList.Add(temp);
        }

        public void RemoveSkillAI(string skillId)
        {
            for (int i = 0, count = _aiList.Count; i < count; i++)
            {
                AIBase ai = _aiList[i];
                // Removes only the first match. The break is needed because the list shrinks while
                // the loop still uses the count it cached at the start.
                if (ai != null && ai.Data.ActionType == (int)AIActionType.UseSkill && ai.Data.ActionParam1 == skillId)
                {
                    _aiList.Remove(ai);
                    break;
                }
            }
        }

        public override void OnUpdate()
        {
            if (_ctrl.TestAI)
            {
                return;
            }
            // Even with _pause false, the AI stays paused until the mode reaches MissionStart.
            bool isPause = _pause || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart;
            if (_ctrl.HasDead || isPause)
            {
                if (_curAI != null)
                {
                    _curAI.Destroy();
                    _priority = 0;
                    _curAI = null;
                }
                return;
            }

            int count = _aiList.Count;
            if (_ctrl.ppData.AutoSkillAI)
            {
                // Every entry whose conditions pass acts in the same frame, so several skills can
                // run at once; no entry becomes _curAI and none is reset when it finishes.
                for (int i = 0; i < count; i++)
                {
                    if (_aiList[i].CheckCondition())
                    {
                        _aiList[i].Action();
                    }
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
    }
}

/*
 * Singleton registry of skill data, filled once by Init. Parse turns semicolon-separated trigger
 * text into a SkillTxt stored in SkillDic. Config objects registered through AddConfig live in
 * SkillConfigDic, and GetSkillMain asks the matching one to build a runtime skill for an owner.
 * The class also offers lookups for rune skill data and for raw config strings kept per skill id.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger.HitParam;
using System;

namespace SkillTrigger
{
    public class ParseSkillTxt : BaseMgrSingleton<ParseSkillTxt>
    {
        public PassiveSkillConfig PassiveSkillConfig = new PassiveSkillConfig();//被动技能配置
        public Dictionary<string, SkillTxt> SkillDic = new Dictionary<string, SkillTxt>();//技能数据表

        public Dictionary<string, RuneSkillData> RuneSkillDic = new Dictionary<string, RuneSkillData>();//符文技能数据表SKillID跟RuneSkillType对应的数据类
        public Dictionary<string, RuneSkillData> SubPassiveDic = new Dictionary<string, RuneSkillData>();//副技能数据类

        /// <summary>
        /// Raw configuration text per skill id. Only the first AddConfigStr for an id is kept.
        /// </summary>
        private Dictionary<string, string> ConfigDic = new Dictionary<string, string>();//技能完整的配置字符串表



        /// <summary>
        /// Config objects registered through AddConfig and read by GetConfig and GetSkillMain. For
        /// a duplicate key the error is logged and the first object stays.
        /// </summary>
        private Dictionary<string, SkillConfigBase_Abs> SkillConfigDic = new Dictionary<string, SkillConfigBase_Abs>();//新技能结构

        /// <summary>
        /// Makes Init idempotent, so PassiveSkillConfig.Init and LoadConfig run at most once per
        /// instance.
        /// </summary>
        private bool _isInit = false;

        public void Init()
        {
            if (!_isInit)
            {
                PassiveSkillConfig.Init();
                LoadConfig();
                _isInit = true;
            }
        }

        /// <summary>
        /// 解析技能，拿到参数
        /// </summary>
        /// <param name="skillId"></param>
        /// <param name="str"></param>
        public void Parse(string skillId, string str)
        {
            //"obj.skill.bullet.run(Fire_Bullet,arg1,arg2)
            string[] triggerStr = str.Split(new char[1] { ';' });//逐行分割

            // The last split piece is dropped, which for text ending in ';' is the empty tail:
            // "Move(1,2);Hit(3);" splits into three pieces and gives length 2. Text without a
            // trailing ';' loses its final call ("A(1);B(2)" keeps only A), and text with no ';'
            // at all gives length 0.
            int length = triggerStr.Length > 1 ? triggerStr.Length - 1 : 0;

            SkillTxt skillTxt = new SkillTxt();

            skillTxt.SkillId = skillId;
            skillTxt.TriggerName = new string[length];
            skillTxt.TriggerParam = new string[length];

            for (int i = 0; i < length; i++)
            {
                // Empty pieces, such as those from ";;", leave null at that index in both arrays,
                // so names and parameters stay aligned by position.
                if (triggerStr[i].Length > 0)
                {
                    // The name is everything before the first '(' and the parameter string is
                    // everything between it and the last ')', both trimmed. "Move(1,2)" yields
                    // "Move" and "1,2", and nested parentheses stay inside the parameter string.
                    var index = triggerStr[i].IndexOf('(');//截取到括号
                    var end = triggerStr[i].LastIndexOf(')');

                    skillTxt.TriggerName[i] = triggerStr[i].Substring(0, index).Trim();
                    skillTxt.TriggerParam[i] = triggerStr[i].Substring(index + 1, end - index - 1).Trim();

                }
            }

            // Parsing the same id again overwrites the earlier SkillTxt.
            if (!SkillDic.ContainsKey(skillId))
            {
                SkillDic.Add(skillId, skillTxt);
            }
            else
            {
                SkillDic[skillId] = skillTxt;
            }
        }



        /// <summary>
        /// Returns null for an id with no registered config; otherwise the config builds the skill
        /// for ownerId.
        /// </summary>
        public SkillMain GetSkillMain(string ownerId, string skillId)
        {
            if (SkillConfigDic.ContainsKey(skillId))
            {
                return SkillConfigDic[skillId].GetSkillMain(ownerId);
            }

            return null;
        }

        /// <summary>
        /// Only reads RuneSkillDic and adds nothing. It returns the stored data, or null for an
        /// empty or unknown id.
        /// </summary>
        public RuneSkillData AddRuneSkillData(string skillId)
        {
            if (skillId.Length <= 0)
                return null;

            RuneSkillData runeSkillData = null;
            if (RuneSkillDic.ContainsKey(skillId))
            {
                runeSkillData = RuneSkillDic[skillId];
            }

            return runeSkillData;
        }

        public RuneSkillData GetRuneSkillData(string skillId)
        {
            if (RuneSkillDic.ContainsKey(skillId))
            {
                return RuneSkillDic[skillId];
            }

            return null;
        }


        /// <summary>
        /// First write wins. A later string for the same id is silently ignored, unlike Parse,
        /// which replaces.
        /// </summary>
        public void AddConfigStr(string skillId, string configStr)
        {
            if (!ConfigDic.ContainsKey(skillId))
            {
                ConfigDic.Add(skillId, configStr);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, for unknown ids.
        /// </summary>
        public string GetConfigStr(string skillId)
        {
            if (ConfigDic.ContainsKey(skillId))
            {
                return ConfigDic[skillId];
            }

            return "";
        }

        /// <summary>
        /// 目前使用类初始化静态值
        /// </summary>
        void LoadConfig()
        {

            // Each object is created and discarded at once, so any effect comes from its
            // constructor. This list runs only once, guarded by _isInit in Init.
            new Skill_10000001();
            new Skill_10000002();
            new Skill_10000003();
            new Skill_10000004();

            new Skill_20000013();
            new Skill_20000014();
            new Skill_20000015();
            new Skill_20000017();
            new Skill_20000018();
            new Skill_20000019();
            new Skill_20000020();
            new Skill_20000021();
            new Skill_20000022();
            new Skill_20000023();
            new Skill_20000024();
            new Skill_20000025();
            new Skill_20000026();
            new Skill_20000027();
            new Skill_20000028();
            new Skill_20000029();
            new Skill_20000030();
            new Skill_20000031();
            new Skill_20000032();
            new Skill_20000033();
            new Skill_20000034();
            new Skill_20000035();
            new Skill_20000036();
            new Skill_20000037();
            new Skill_20000038();
            new Skill_20000039();
            new Skill_20000040();

            new Skill_20000041();
            new Skill_20000042();
            new Skill_20000043();
            new Skill_20000044();
            new Skill_20000045();
            new Skill_20000046();
            new Skill_20000047();
            new Skill_20000048();
            new Skill_20000049();
            new Skill_20000050();
            new Skill_20000051();
            new Skill_20000052();
            new Skill_20000053();
            new Skill_20000054();
            new Skill_20000055();
            new Skill_20000056();
            new Skill_20000057();
            new Skill_20000058();
            new Skill_20000059();
            new Skill_20000060();
            new Skill_20000061();
            new Skill_20000062();
            new Skill_20000064();
            new Skill_20000065();
            new Skill_20000066();
            new Skill_20000067();
            new Skill_20000068();
            new Skill_20000069();
            new Skill_20000070();
            new Skill_20000071();
            new Skill_20000072();
            new Skill_20000073();
            new Skill_20000074();
            new Skill_20000075();
            new Skill_20000076();
            new Skill_20000077();
            new Skill_20000078();
            new Skill_20000079();
            new Skill_FlashAttack();
            new SkillConfig_ChongFeng();
            new SkillConfig_TiaoYue();
            new SkillConfig_GuaiWuDanMu();
        }

        /// <summary>
        /// A duplicate key is logged with the id and the new object's type, and the first
        /// registration is kept.
        /// </summary>
        public void AddConfig(string key, SkillConfigBase_Abs value)
        {
            if (!SkillConfigDic.ContainsKey(key))
            {
                SkillConfigDic.Add(key, value);
            }
            else
            {
                Debug.LogErrorFormat("技能重复，id:{0} Type: {1}",key, value.GetType());
            }
        }

        /// <summary>
        /// Returns null for unknown keys.
        /// </summary>
        public SkillConfigBase_Abs GetConfig(string key)
        {
            
            if (SkillConfigDic.ContainsKey(key))
            {
                return SkillConfigDic[key];
            }

            return null;
        }
    }
}

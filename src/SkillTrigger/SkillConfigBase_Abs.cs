/*
 * GetSkillMain looks up the owner by id and gives null if the lookup does. Otherwise it builds a
 * SkillMain from the first segment list and queues the second and third lists when the subclass
 * supplies them. Subclasses set _id and _dt in InitConfig.
 */
using System.Collections.Generic;

namespace SkillTrigger
{
    //技能配置：构造时登记自己的数据，按需为角色生成主技能及其各段子技能
    public abstract class SkillConfigBase_Abs : ISkillConfig
    {
        protected string _id;
        protected RuneSkillData _dt;

        protected SkillConfigBase_Abs()
        {
            // This is a virtual call from the base constructor: an override runs after its class's
            // field initializers but before its constructor body.
            InitConfig();
        }

        public abstract void InitConfig();

        public virtual SkillMain GetSkillMain(string ownerId)
        {
            CharacterBaseCtrl ctrl = RoomDataManager.instance.GetGamePlayer(ownerId);
            if (ctrl == null)
            {
                return null;
            }
            SkillMain skillMain = new SkillMain();
            // The last argument is true only for a six-character _id, such as "100000".
            skillMain.Init(_id, GetFirstSkillBase(ctrl), _id.Length == 6);
            List<SubSkillBase> second = GetSecondSkillBase(ctrl);
            if (second != null)
            {
                skillMain.AddSkillQueue(second);
                // Asked for only after a second segment exists, so a third segment on its own is
                // ignored.
                List<SubSkillBase> third = GetThirdSkillBase(ctrl);
                if (third != null)
                {
                    skillMain.AddSkillQueue(third);
                }
            }
            return skillMain;
        }

        public virtual List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            return new List<SubSkillBase>();
        }

        public virtual List<SubSkillBase> GetSecondSkillBase(CharacterBaseCtrl ctrl)
        {
            return null;
        }

        public virtual List<SubSkillBase> GetThirdSkillBase(CharacterBaseCtrl ctrl)
        {
            return null;
        }
    }
}

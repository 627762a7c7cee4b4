/*
 * Hides or shows the owner's body for the trigger's span and switches its physics layer: a hidden
 * body goes on NoBlow and a shown one on the configured layer. With finishShow set, End restores
 * the configured layer and shows the body again; otherwise both stay as Start left them.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_ActiveSelf : SkillTriggerBase
    {

        protected bool _active;
        protected int _layer;
        protected bool _finishShow;

        public SkillTrigger_ActiveSelf(int index, SubSkillBase subSkillBase,
            SkillTriggerConditionBase condition, bool active , int layer, bool finishShow = false)
            : base(index, subSkillBase, condition)
        {
            _active = active;
            _layer = layer;
            _finishShow = finishShow;
        }

        public override void Start()
        {
            // The owner must be a PlayerCtrl; for any other controller the as-cast below yields
            // null and the call throws.
            base.Start();
            (_subSkill.Ctrl as PlayerCtrl).PlayerBodyActive(_active, _active);

            if (_active == false)
            {
                _subSkill.Ctrl.gameObject.layer = (int)Layers.NoBlow;
            }
            else
            {
                _subSkill.Ctrl.gameObject.layer = _layer;
            }
        }

        public override void End()
        {
            base.End();
            if (_finishShow)
            {
                _subSkill.Ctrl.gameObject.layer = _layer;
                (_subSkill.Ctrl as PlayerCtrl).PlayerBodyActive(true, true);  
            }
        }


    }
}

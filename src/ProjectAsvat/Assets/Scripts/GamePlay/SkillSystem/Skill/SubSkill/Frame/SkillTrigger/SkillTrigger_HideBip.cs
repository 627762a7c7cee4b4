/*
 * Shows or hides named child objects of the controller's model when the trigger starts.
 */
using UnityEngine;

public class SkillTrigger_HideBip : SkillTrigger.SkillTriggerBase
{
    private string[] _bipNames;
    private bool _active;

    public SkillTrigger_HideBip(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string bipNames,bool active)
        : base(index, subSkillBase, condition)
    {
        // The names arrive as one string split on '|', so "a|b" gives two names.
        _bipNames = ValueParseTool.ToStrs(bipNames, '|');
        _active = active;
    }

    public override void Start()
    {
        base.Start();
        // Passing true includes inactive children, so hidden objects can be shown again; every
        // child whose name matches any entry is changed, including children that share a name.
        Transform[] childs = _subSkill.Ctrl.modelEntity.GetComponentsInChildren<Transform>(true);
        int totalChildCount = childs.Length;
        int bipLen = _bipNames.Length;
        for (int i = 0; i < totalChildCount; i++)
        {
            for (int j = 0; j < bipLen; j++)
            {
                if (childs[i].name.Equals(_bipNames[j]))
                {
                    childs[i].gameObject.SetActive(_active);
                }
            }
        }
    }

    public override void End()
    {
        base.End();
    }
}

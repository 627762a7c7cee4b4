/*
 * A plain List of sub-skills with an empty constructor and one that copies the given sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubSkillQueue : List<SubSkillBase>
{
    public SubSkillQueue()
    {

    }

    public SubSkillQueue(IEnumerable<SubSkillBase> collection)
        : base(collection)
    {
    }

}

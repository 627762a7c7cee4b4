/*
 * Serializable skill row with an id, display strings, an icon name, two skill enums, a tag, a sort
 * order and a quality.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using Newtonsoft.Json;
using IO.Operations;

[System.Serializable]
public class RefSkill
{
	public int itemId;
	public string displayName;
	public IO.Operations.MySkillType skillType;
	public string skillIcon;
	public string description;
	public IO.Operations.SkillActiveType skillActiveType;
	public string skillTag;

	public int SortNum;
    public int quality;
}

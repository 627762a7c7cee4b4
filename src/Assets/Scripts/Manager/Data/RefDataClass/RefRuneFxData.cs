/*
 * Loads rune effect rows and finds one either by Id or by the combination of element, skill type
 * string and action. RuneFxData keeps every value in a private field behind a property. Its
 * constructor sets only the presentation fields (cast, projectile, hit, the two delays, animation,
 * position, target and scale), so Id, Element, RuneSkillType, Action and the sound, disappear and
 * AoE strings keep their defaults until set through properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class RefRuneFxDataList: BaseRefDataSingleton<RefRuneFxDataList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "RuneFxData"; } }

    public List<RuneFxData> refList = new List<RuneFxData>();

    protected override void Add(string dt)
    {
        // Parse failures are swallowed, leaving refList as it was.
        try
        {
            RuneFxData[] list = JsonConvert.DeserializeObject<RuneFxData[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }

    /// <summary>
    /// Linear scan by Id that returns the first match or null.
    /// </summary>
    public RuneFxData GetDataByID(int id)
    {
        int length = refList.Count;
        for (int i = 0; i < length; i++)
        {
            if(refList[i].Id == id)
                return refList[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the first row where all three keys match. The == comparison on strings is ordinal
    /// and case-sensitive, so "Fire" and "fire" differ, and a null skillType matches only rows
    /// whose type is null.
    /// </summary>
    public RuneFxData GetDataByRune(int element, string skillType, int action)
    {
        int length = refList.Count;
        for (int i = 0; i < length; i++)
        {
            RuneFxData temp = refList[i];
            if(temp.Element == element && temp.RuneSkillType == skillType && temp.Action == action)
                return temp;
        }
        return null;
    }
}

/// <summary>
/// The only constructor takes parameters, so Newtonsoft.Json calls it and passes JSON values whose
/// keys match parameter names. Any remaining keys go through the property setters.
/// </summary>
[Serializable]
public class RuneFxData
{
    private int id;

    private int element;

    private string runeSkillType;

    private int action;

    private string aoeTag;

    private string cast;

    private string projectile;

    private string hit;

    private string disappear;

    private float fxDelay;

    private float delay;

    private string animation;

    private string position;

    private int skillTarget;

    private float fxScale;

    private string fxSound;

    private string hitSound;
    /// <summary>
    /// Only these nine fields are assigned here. Every other field stays 0 or null until set, and
    /// HitCount gets 1 from its initializer.
    /// </summary>
    public RuneFxData(string cast, string projectile, string hit, float delay, float fxDelay = 0, string animation = "", string position = "0|0|0", int skillTarget = 0, float fxScale = 1f)
    {
        this.cast = cast;
        this.projectile = projectile;
        this.hit = hit;
        this.delay = delay;
        this.fxDelay = fxDelay;
        this.animation = animation;
        this.position = position;
        this.skillTarget = skillTarget;
        this.fxScale = fxScale;
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    public int Element
    {
        get { return element; }
        set { element = value; }
    }
    public string RuneSkillType
    {
        get { return runeSkillType; }
        set { runeSkillType = value; }
    }
    public int Action
    {
        get { return action; }
        set { action = value; }
    }
    public string Cast
    {
        get { return cast; }
        set { cast = value; }
    }
    public string Projectile
    {
        get { return projectile; }
        set { projectile = value; }
    }
    public string Hit
    {
        get { return hit; }
        set { hit = value; }
    }
    public float Delay
    {
        get { return delay; }
        set { delay = value; }
    }
    public string Animation
    {
        get { return animation; }
        set { animation = value; }
    }
    public string Position
    {
        get { return position; }
        set { position = value; }
    }
    public int SkillTarget
    {
        get { return skillTarget; }
        set { skillTarget = value; }
    }
    public string AoeTag
    {
        get { return aoeTag; }
        set { aoeTag = value; }
    }

    public float FxDelay
    {
        get { return fxDelay; }
        set { fxDelay = value; }
    }
    public float FxScale
    {
        get { return fxScale; }
        set { fxScale = value; }
    }
    public string FxSound
    {
        get { return fxSound; }
        set { fxSound = value; }
    }

    public string HitSound
    {
        get { return hitSound; }
        set { hitSound = value; }
    }
    public string Disappear
    {
        get { return disappear; }
        set { disappear = value; }
    }

    /// <summary>
    /// A public field rather than a property like the others, set to 1 for every instance however
    /// it is created.
    /// </summary>
    public int HitCount = 1;
}

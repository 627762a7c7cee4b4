/*
 * Loads special rune definitions from JSON text into a shared list and hands out independent
 * copies by id. Add deserializes an array and appends it to refList, and InitLogout empties the
 * list. GetDataByID scans for the first matching Id and returns a CopyFrom clone, so changing the
 * clone's fields leaves the cached entry alone. SpecialRuneData stores duration, pointer settings,
 * multi-step values and two parallel effect groups, one for start and one for hit; each group is
 * kept both as a SkillEffect array and as raw strings that nothing here parses.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using Newtonsoft.Json;

public class RefSpecialRuneDataList : BaseRefDataSingleton<RefSpecialRuneDataList>
{
    /// <summary>
    /// Entries keep the order in which text was added, repeated ids are allowed, and lookups return
    /// the first match.
    /// </summary>
    public List<SpecialRuneData> refList = new List<SpecialRuneData>();

    /// <summary>
    /// Add never clears the list, so this is the only thing in the class that stops reloaded data
    /// from piling up.
    /// </summary>
    public void InitLogout ()
    {
        this.refList.Clear();
    }

    protected override string AssetPath
    {
        get
        {
            return "SpecialRuneData";
        }
    }

    /// <summary>
    /// If deserializing throws, or returns null so that AddRange throws, the exception is swallowed
    /// and refList keeps what it had.
    /// </summary>
    protected override void Add(string dt)
    {
        try
        {
            SpecialRuneData[] list = JsonConvert.DeserializeObject<SpecialRuneData[]>(dt);
            this.refList.AddRange(list);
        }
        catch (System.Exception)
        {
        }
       
    }

    /// <summary>
    /// Linear scan in list order. For example, with ids 5, 7 and 5 stored, asking for 5 returns a
    /// copy of the first entry, and asking for 9 returns null, which callers must check.
    /// </summary>
    public SpecialRuneData GetDataByID(int id)
    {
        for (int i = 0,len = this.refList.Count; i < len; i++)
        {
            if (this.refList[i].Id == id)
            {
                return CopyFrom (this.refList[i]);
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the copy through the constructor, then assigns every remaining field. A field added
    /// to SpecialRuneData must also be copied here, or clones will hold its default value. A null
    /// argument throws.
    /// </summary>
    public SpecialRuneData CopyFrom (SpecialRuneData specialRune)
    {
        // Argument order matters here. The small size comes before the circle size, matching the
        // constructor, and both are floats, so swapped arguments would compile and quietly
        // exchange the two values.
        SpecialRuneData data = new SpecialRuneData (specialRune.Id,specialRune.Type,specialRune.Duration,specialRune.PointerType,specialRune.Pointer_SmallSize,specialRune.Pointer_CircleSize);
        // The source's arrays are passed straight into the params parameters and stored as they
        // are. The clone and the cached entry therefore share the same SkillEffect arrays and
        // their elements.
        data.SetStartBuff(specialRune.StartBuff);
        data.SetHitBuff(specialRune.HitBuff);
        data.CanStop = specialRune.CanStop;
        data.Mutiple = specialRune.Mutiple;
        data.MutipleInterval = specialRune.MutipleInterval;
        data.MaxSkillStep = specialRune.MaxSkillStep;
        data.StepTime = specialRune.StepTime;
        data.Start_BuffTarget = specialRune.Start_BuffTarget;
        data.Start_BuffType = specialRune.Start_BuffType;
        data.Start_BuffTime = specialRune.Start_BuffTime;
        data.Start_BuffInterval = specialRune.Start_BuffInterval;
        data.Start_BuffDamageType = specialRune.Start_BuffDamageType;
        data.Start_BuffValue = specialRune.Start_BuffValue;
        data.Start_FxName = specialRune.Start_FxName;
        data.Start_Superposition = specialRune.Start_Superposition;
        data.Start_FxDescription = specialRune.Start_FxDescription;
        data.Hit_BuffTarget = specialRune.Hit_BuffTarget;
        data.Hit_BuffType = specialRune.Hit_BuffType;
        data.Hit_BuffTime = specialRune.Hit_BuffTime;
        data.Hit_BuffInterval = specialRune.Hit_BuffInterval;
        data.Hit_BuffDamageType = specialRune.Hit_BuffDamageType;
        data.Hit_BuffValue = specialRune.Hit_BuffValue;
        data.Hit_FxName = specialRune.Hit_FxName;
        data.Hit_Superposition = specialRune.Hit_Superposition;
        data.Hit_FxDescription = specialRune.Hit_FxDescription;
        return data;
    }
}


/// <summary>
/// The id goes to ActionRuneDataBase through base(id) and is read back as Id.
/// </summary>
[System.Serializable]
public class SpecialRuneData : ActionRuneDataBase
{
    /// <summary>
    /// Null until SetStartBuff runs, and only that method can assign it.
    /// </summary>
    public SkillEffect[] StartBuff {
        get; private set;
    }
    /// <summary>
    /// An array argument is stored as given, not copied. Several separate effects are wrapped in a
    /// new array, and calling with no arguments stores an empty array.
    /// </summary>
    public void SetStartBuff (params SkillEffect[] buff)
    {
        this.StartBuff = buff;
    }
    /// <summary>
    /// Writes only the raw start strings and leaves StartBuff and start_FxDescription unchanged.
    /// The attribute's message points callers to the SkillEffect overload.
    /// </summary>
    [System.ObsoleteAttribute("建议使用重载的另一个方法可以减少多次转换的开销")]
    public void SetStartBuff(string start_BuffTarget,string start_BuffType, string start_BuffTime, string start_BuffInterval, string start_BuffDamageType, string start_BuffValue, string start_FxName, string start_Superposition)
    {
        this.start_BuffTarget = start_BuffTarget;
        this.start_BuffType = start_BuffType;
        this.start_BuffTime = start_BuffTime;
        this.start_BuffInterval = start_BuffInterval;
        this.start_BuffDamageType = start_BuffDamageType;
        this.start_BuffValue = start_BuffValue;
        this.start_FxName = start_FxName;
        this.start_Superposition = start_Superposition;
    }

    public SkillEffect[] HitBuff
    {
        get; private set;
    }
    /// <summary>
    /// Follows the same storage rules as SetStartBuff, for the hit effects.
    /// </summary>
    public void SetHitBuff (params SkillEffect[] buff)
    {
        this.HitBuff = buff;
    }
    /// <summary>
    /// Counterpart of the obsolete start setter: it fills only the raw hit strings and leaves
    /// HitBuff and hit_FxDescription as they were.
    /// </summary>
    [System.ObsoleteAttribute("建议使用重载的另一个方法可以减少多次转换的开销")]
    public void SetHitBuff(string hit_BuffTarget, string hit_BuffType, string hit_BuffTime, string hit_BuffInterval, string hit_BuffDamageType, string hit_BuffValue, string hit_FxName, string hit_Superposition)
    {
        this.hit_BuffTarget = hit_BuffTarget;
        this.hit_BuffType = hit_BuffType;
        this.hit_BuffTime = hit_BuffTime;
        this.hit_BuffInterval = hit_BuffInterval;
        this.hit_BuffDamageType = hit_BuffDamageType;
        this.hit_BuffValue = hit_BuffValue;
        this.hit_FxName = hit_FxName;
        this.hit_Superposition = hit_Superposition;
    }

    /// <summary>
    /// The constructor doesn't take these values, so a new instance starts with one step and a step
    /// time of 3 until they are set; CopyFrom overwrites both.
    /// </summary>
    private int maxSkillStep = 1;
    private float stepTime = 3;

    /// <summary>
    /// This is the only constructor, so every instance, including each clone, must be given these
    /// six values.
    /// </summary>
    public SpecialRuneData(int id, int type, float duration, int pointerType, float pointer_SmallSize, float pointer_CircleSize)
        : base(id)
    {
        this.type = type;
        this.duration = duration;
        this.pointerType = pointerType;
        this.pointer_SmallSize = pointer_SmallSize;
        this.Pointer_CircleSize = pointer_CircleSize;
    }

    /// <summary>
    /// Rewrites the same three pointer values the constructor sets, so they can be changed after
    /// creation.
    /// </summary>
    public void SetPointer (int pointerType, float pointer_SmallSize, float pointer_CircleSize)
    {
        this.pointerType = pointerType;
        this.pointer_SmallSize = pointer_SmallSize;
        this.Pointer_CircleSize = pointer_CircleSize;
    }

    private int type;       // 类型（0 无无限制技能  1中止技能 ）

    private float duration; //技能持续时间
    //释放后  多段技能
    private int mutiple;    //最大段数

    private float mutipleInterval; //多段间隔时间

    private int pointerType;    // 点击表现类型

    private float pointer_CircleSize;

    private float pointer_SmallSize;

    private bool canStop;       //能否中止技能


    /// <summary>
    /// The start_ and hit_ fields are kept as unparsed strings, separate from StartBuff and
    /// HitBuff. Setting one form never updates the other.
    /// </summary>
    private string start_BuffTarget;    // 产生时效果目标

    private string start_BuffType;

    private string start_BuffTime;      // 产生时效果存在时间

    private string start_BuffInterval;     //产生时效果作用间隔

    private string start_BuffDamageType;    //产生时效果伤害类型

    private string start_BuffValue;         //产生时效果伤害数值

    private string start_FxName;            //产生时效果预设

    private string start_Superposition;

    private string start_FxDescription;



    private string hit_BuffTarget;    // 击中时效果目标

    private string hit_BuffType;

    private string hit_BuffTime;      // 击中时效果存在时间

    private string hit_BuffInterval;     // 击中时间 效果作用间隔

    private string hit_BuffDamageType;    // 击中时间 效果伤害类型

    private string hit_BuffValue;         // 击中时 效果伤害数值

    private string hit_FxName;            // 击中时效果预设

    private string hit_Superposition;

    private string hit_FxDescription;

   


    /// <summary>
    /// Type and the other plain properties below store whatever value they are given, with no range
    /// checks, so a type code outside the ones noted on the field is kept as it is.
    /// </summary>
    public int Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    public float Duration
    {
        get
        {
            return duration;
        }

        set
        {
            duration = value;
        }
    }


    public int MaxSkillStep
    {
        get
        {
            return maxSkillStep;
        }

        set
        {
            if (maxSkillStep == 2)
            {
                Debug.LogError(value + "???????????");
            }
            maxSkillStep = value;
        }
    }

    public int PointerType
    {
        get
        {
            return pointerType;
        }

        set
        {
            pointerType = value;
        }
    }

    /// <summary>
    /// The constructor and SetPointer write the circle size through this property but set the small
    /// size on its field directly. Both setters are plain assignments, so the result is the same.
    /// </summary>
    public float Pointer_CircleSize
    {
        get
        {
            return pointer_CircleSize;
        }

        set
        {
            pointer_CircleSize = value;
        }
    }

    public float Pointer_SmallSize
    {
        get
        {
            return pointer_SmallSize;
        }

        set
        {
            pointer_SmallSize = value;
        }
    }

    /// <summary>
    /// Each raw string has a public setter, which lets CopyFrom, and any serializer that uses
    /// public setters, fill the strings one at a time.
    /// </summary>
    public string Start_BuffTarget
    {
        get
        {
            return start_BuffTarget;
        }

        set
        {
            start_BuffTarget = value;
        }
    }

    public string Start_BuffType
    {
        get
        {
            return start_BuffType;
        }

        set
        {
            start_BuffType = value;
        }
    }

    public string Start_BuffTime
    {
        get
        {
            return start_BuffTime;
        }

        set
        {
            start_BuffTime = value;
        }
    }

    public string Start_BuffInterval
    {
        get
        {
            return start_BuffInterval;
        }

        set
        {
            start_BuffInterval = value;
        }
    }

    public string Start_BuffDamageType
    {
        get
        {
            return start_BuffDamageType;
        }

        set
        {
            start_BuffDamageType = value;
        }
    }

    public string Start_BuffValue
    {
        get
        {
            return start_BuffValue;
        }

        set
        {
            start_BuffValue = value;
        }
    }

    public string Start_FxName
    {
        get
        {
            return start_FxName;
        }

        set
        {
            start_FxName = value;
        }
    }

    public string Start_Superposition
    {
        get
        {
            return start_Superposition;
        }

        set
        {
            start_Superposition = value;
        }
    }

    /// <summary>
    /// This value can only be set through this property, because the bulk string setter takes no
    /// description.
    /// </summary>
    public string Start_FxDescription
    {
        get
        {
            return start_FxDescription;
        }

        set
        {
            start_FxDescription = value;
        }
    }

    public string Hit_BuffTarget
    {
        get
        {
            return hit_BuffTarget;
        }

        set
        {
            hit_BuffTarget = value;
        }
    }

    public string Hit_BuffType
    {
        get
        {
            return hit_BuffType;
        }

        set
        {
            hit_BuffType = value;
        }
    }

    public string Hit_BuffTime
    {
        get
        {
            return hit_BuffTime;
        }

        set
        {
            hit_BuffTime = value;
        }
    }

    public string Hit_BuffInterval
    {
        get
        {
            return hit_BuffInterval;
        }

        set
        {
            hit_BuffInterval = value;
        }
    }

    public string Hit_BuffDamageType
    {
        get
        {
            return hit_BuffDamageType;
        }

        set
        {
            hit_BuffDamageType = value;
        }
    }

    public string Hit_BuffValue
    {
        get
        {
            return hit_BuffValue;
        }

        set
        {
            hit_BuffValue = value;
        }
    }

    public string Hit_FxName
    {
        get
        {
            return hit_FxName;
        }

        set
        {
            hit_FxName = value;
        }
    }

    public string Hit_Superposition
    {
        get
        {
            return hit_Superposition;
        }

        set
        {
            hit_Superposition = value;
        }
    }

    /// <summary>
    /// As with Start_FxDescription, the bulk hit setter leaves this value untouched.
    /// </summary>
    public string Hit_FxDescription
    {
        get
        {
            return hit_FxDescription;
        }

        set
        {
            hit_FxDescription = value;
        }
    }

    /// <summary>
    /// Independent of Type: nothing in this class links a type of 1 to canStop being true.
    /// </summary>
    public bool CanStop
    {
        get
        {
            return canStop;
        }

        set
        {
            canStop = value;
        }
    }

    public float StepTime
    {
        get
        {
            return stepTime;
        }

        set
        {
            stepTime = value;
        }
    }

    /// <summary>
    /// This field has no initializer, so it stays 0 until set, unlike MaxSkillStep, which starts at
    /// 1.
    /// </summary>
    public int Mutiple
    {
        get
        {
            return mutiple;
        }

        set
        {
            mutiple = value;
        }
    }

    public float MutipleInterval
    {
        get
        {
            return mutipleInterval;
        }

        set
        {
            mutipleInterval = value;
        }
    }
}

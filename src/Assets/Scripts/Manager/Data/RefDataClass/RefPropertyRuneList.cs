/*
 * Stores property rune rows and finds one by Id. Each row is a set of float add-on values for
 * damage, scale, distance, speed, cooldown, duration and thrust. Add appends the JSON batch to
 * refList and InitLogout clears it, so a second load without a clear leaves duplicate Ids, of
 * which only the first is ever returned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


public class RefPropertyRuneList : BaseRefDataSingleton<RefPropertyRuneList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "PropertyRune"; } }

    public List<PropertyRuneData> refList = new List<PropertyRuneData>();

    /// <summary>
    /// Exceptions from parsing are discarded, so malformed text leaves refList unchanged and
    /// reports nothing.
    /// </summary>
    protected override void Add(string dt)
    {
        try
        {
            PropertyRuneData[] list = JsonConvert.DeserializeObject<PropertyRuneData[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }

    public PropertyRuneData GetDataByID(int id)
    {
        // Count is read once before the loop. The first row with a matching Id wins, and null
        // means no match.
        int length = refList.Count;
        for (int i = 0; i < length; i++)
        {
            if(refList[i].Id == id)
                return refList[i];
        }
        return null;
    }
}

/// <summary>
/// Values live in private fields behind public properties. Newtonsoft.Json fills the public
/// setters, matching JSON keys to property names case-insensitively, and a missing key leaves the
/// value at 0.
/// </summary>
[System.Serializable]
public class PropertyRuneData
{
    private int id;
    private float addDamage;
    private float addScale;
    private float addDistance;
    private float addSpeed;
    private float addCooldown;
    private float addDuration;
    private float addThrust;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    public float AddDamage
    {
        get { return addDamage; }
        set { addDamage = value; }
    }
    public float AddScale
    {
        get { return addScale; }
        set { addScale = value; }
    }
    public float AddDistance
    {
        get { return addDistance; }
        set { addDistance = value; }
    }
    public float AddSpeed
    {
        get { return addSpeed; }
        set { addSpeed = value; }
    }
    public float AddCooldown
    {
        get { return addCooldown; }
        set { addCooldown = value; }
    }
    public float AddDuration
    {
        get { return addDuration; }
        set { addDuration = value; }
    }
    public float AddThrust
    {
        get { return addThrust; }
        set { addThrust = value; }
    }
}

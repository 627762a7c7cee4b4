/// <summary>
/// Immutable set of rune-driven skill modifiers: cooldown, damage, duration, effect scale, distance
/// and speed. They are fixed at construction and exposed only through read-only getters.
/// </summary>
public class RuneSkillProperty
{
    /// <summary>
    /// The argument order is cooldown, damage, duration, scale, distance, speed. Duration comes
    /// third even though its field is assigned last, so positional callers must follow this order.
    /// </summary>
    public RuneSkillProperty( float cdCoolDown, float addDamage,float addDuration, float addFxScale, float addDistance,
        float addSpeed)
    {
        _cdCoolDown = cdCoolDown;
        _addDamage = addDamage;
        _addFxScale = addFxScale;
        _addDistance = addDistance;
        _addSpeed = addSpeed;
        _addDuration = addDuration;

    }

    private float _cdCoolDown;
    private float _addDamage;
    private float _addFxScale;
    private float _addDistance;
    private float _addSpeed;
    private float _addDuration;

    public float CdCoolDown
    {
        get { return _cdCoolDown; }
    }
    public float AddDamage
    {
        get { return _addDamage; }
    }
    public float AddFxScale
    {
        get { return _addFxScale; }
    }

    public float AddDistance
    {
        get { return _addDistance; }
    }

    public float AddSpeed
    {
        get { return _addSpeed; }
    }
 
    public float AddDuration
    {
        get { return _addDuration; }
    }
}

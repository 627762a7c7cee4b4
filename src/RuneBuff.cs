/*
 * Serializable buff record with an integer id, probability and type, float time, interval and
 * value, and an effect name. Each value sits behind a plain get/set property with no checks, so
 * callers that fill or read the record decide valid ranges and units.
 */
using System;

[System.Serializable]
public class RuneBuff
{
    private int buffId;
    public int BuffId
    {
        get
        {
            return buffId;
        }

        set
        {
            buffId = value;
        }
    }

    /// <summary>
    /// Stored as any int, with no scale or bounds set in this class.
    /// </summary>
    private int buffProbability;
    public int BuffProbability
    {
        get
        {
            return buffProbability;
        }

        set
        {
            buffProbability = value;
        }
    }

    private int buffType;
    public int BuffType
    {
        get
        {
            return buffType;
        }

        set
        {
            buffType = value;
        }
    }

    private float buffTime;
    public float BuffTime
    {
        get
        {
            return buffTime;
        }

        set
        {
            buffTime = value;
        }
    }

    private float buffInterval;
    public float BuffInterval
    {
        get
        {
            return buffInterval;
        }

        set
        {
            buffInterval = value;
        }
    }

    private float buffValue;
    public float BuffValue
    {
        get
        {
            return buffValue;
        }

        set
        {
            buffValue = value;
        }
    }

    private string fxName;
    public string FxName
    {
        get
        {
            return fxName;
        }

        set
        {
            fxName = value;
        }
    }
}
